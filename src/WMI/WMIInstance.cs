/*
 * Holds one WMI object ready for display. The creator sets _mo, _mc and optionally _keyProperty,
 * then calls LoadProperties. That call fills three parallel string collections: spaced display
 * names, formatted values and descriptions, with an array copy of the names. Lookups by display
 * name find the name's index and read the same index from the value or description collection. The
 * lifetime override keeps the remoted object alive indefinitely.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.ComponentModel;
using System.Resources;
using System.Collections.Specialized;

namespace Jalrerel.SysInfo.WMI
{
	public class WMIInstance : MarshalByRefObject, Jalrerel.PluginSDK.DataModel.ISysInfoInstance
	{
		internal ManagementObject _mo = null;
		internal ManagementClass _mc = null;
		/// <summary>
		/// The name, value and description collections stay aligned: index i in each refers to the
		/// same WMI property.
		/// </summary>
		internal StringCollection _propertiesCollection = null;
		internal string[] _propertiesArray = null;
		internal StringCollection _propertiesValueCollection = null;
		internal StringCollection _propertiesDescriptionCollection = null;
		internal string _keyProperty;

		public WMIInstance()
		{
		}

		/// <summary>
		/// Splits camel-case names into words by noting positions before an uppercase letter that
		/// starts a lowercase run and between a lowercase and a following uppercase letter. Spaces
		/// are inserted there, shifted by the count already added, and doubled spaces are
		/// collapsed. For example, "PNPDeviceID" records 3 and 9, giving "PNP Device ID". "OS" is
		/// lowered to "Os" first so it stays one word.
		/// </summary>
		private string FormatString(string s)
		{
			char lastChar = s[0];
			List<int> indexes = new List<int>();
			s = s.Replace("OS","Os");
			for(int i=0;i<s.Length;i++)
			{
				char currChar = s[i];
				if(lastChar >= 'A' && lastChar <= 'Z' && currChar <= 'z' && currChar >= 'a')
				{
					indexes.Add(i - 1);
				}
				if(lastChar >= 'a' && lastChar <= 'z' && currChar <= 'Z' && currChar >= 'A')
				{
					indexes.Add(i);
				}
				lastChar = currChar;
			}
			int addCounter = 0;
			foreach(int i in indexes)
			{
				if(i != 0)
				{
					s = s.Insert(i+addCounter," ");
					addCounter++;
				}
			}
			s = s.Replace("  ", " ").Replace("  ", " ").Trim();
			s = s.Replace("PC s", "PCs");
			s = s.Replace("IDE /", "IDE/");
			return s;
		}

		private bool PropertyDataContainsName(PropertyDataCollection pdc, string name)
		{
			foreach(PropertyData pd in pdc)
			{
                if (pd != null && pd.Name.Equals(name))
					return true;
			}
			return false;
		}
		private bool QualifierDataContainsName(QualifierDataCollection qdc, string name)
		{
			foreach(QualifierData qd in qdc)
			{
                if (qd != null && qd.Name.Equals(name))
                    return true;
			}
			return false;
		}

		public void LoadProperties()
		{
			// The key is resolved first because the filter below always keeps the key property.
			if(_keyProperty == null)
				_keyProperty = WMI.FindKeyProperty(_mc);
			_propertiesCollection = new StringCollection();
			_propertiesValueCollection = new StringCollection();
			_propertiesDescriptionCollection = new StringCollection();
			string[] skippedFields = new string[] {"__GENUS", "__CLASS", "__SUPERCLASS", "__DYNASTY", "__RELPATH", "__PROPERTY_COUNT", "__DERIVATION", "__SERVER", "__NAMESPACE", "__PATH", "SerialNumberType", "SpecialDeviceID", "SerialNumberSubType", "SystemSpecialization", "SerialNumberKeyEncryption", "OtherNetworkServices"};
			List<string> skippedFieldList = new List<string>(skippedFields);
			foreach(PropertyData pd in _mo.Properties)
			{
				// System properties, the listed names, names containing SNMP or Install, and null
				// values are never shown.
				if(!pd.Name.Contains("SNMP") 
					&& !pd.Name.Equals("SerialNumberLink")
					&& !pd.Name.Contains("Install") 
					&& !pd.Name.Equals("InstallDate") 
					&& !skippedFieldList.Contains(pd.Name)
					&& pd.Value != null)
				{
					string pValue = WMI.GetPropertyValue(_mc, pd);
					// Because && binds tighter than ||, the key property is kept even when its
					// value is empty or contains one of the marker words that drop other
					// properties.
					if(pValue.Length > 0 
						&& !pValue.StartsWith("System.String[]") 
						&& !pValue.StartsWith("[Unknown]")
						&& pValue.IndexOf("Undefined") == -1
						&& pValue.IndexOf("NotSupport") == -1
						&& pValue.IndexOf("Unavailable") == -1
						&& pValue.IndexOf("Error") == -1
						&& pValue.IndexOf("Invalid") == -1
						&& pValue.IndexOf("NoAccess") == -1
						&& pValue.IndexOf("Unmapped") == -1
						&& pValue.IndexOf("Reserved") == -1
						&& pValue.IndexOf("Unknown") == -1
						&& !pValue.Equals("None") 
						&& !pValue.Equals("Not Found")
						|| _keyProperty.Equals(pd.Name))
					{
						_propertiesCollection.Add(FormatString(pd.Name));
						_propertiesValueCollection.Add(pValue);
						// The class's Description qualifier is used with the raw name swapped for
						// the display name. An empty string is added when it is absent so the
						// three collections stay aligned.
						if(_mc != null 
							&& _mc.Properties != null 
							&& _mc.Properties.Count > 0 
							&& PropertyDataContainsName(_mc.Properties, pd.Name)
							&& _mc.Properties[pd.Name].Qualifiers != null 
							&& _mc.Properties[pd.Name].Qualifiers.Count > 0 
							&& QualifierDataContainsName(_mc.Properties[pd.Name].Qualifiers, "Description") 
							&& _mc.Properties[pd.Name].Qualifiers["Description"].Value != null)
						{
							this._propertiesDescriptionCollection.Add(_mc.Properties[pd.Name].Qualifiers["Description"].Value.ToString().Replace(pd.Name, this.FormatString(pd.Name)).Replace("True","Yes").Replace("False", "No"));
						}
						else
						{
							this._propertiesDescriptionCollection.Add(string.Empty);
						}
					}
				}
			}
			_propertiesArray = new string[_propertiesCollection.Count];
			int k = 0;
			foreach(string s in _propertiesCollection)
			{
				_propertiesArray[k] = s;
				k++;
			}
		}

		public string GetPropertyValue(string property)
		{
			// The argument must be a display name as produced by FormatString, not the raw WMI
			// name. Unknown names give an empty string.
			if(_propertiesCollection.IndexOf(property) == -1)
				return string.Empty;
			return this._propertiesValueCollection[_propertiesCollection.IndexOf(property)];
		}

		public string GetPropertyDescription(string property)
		{
			if(_propertiesCollection.IndexOf(property) == -1)
				return string.Empty;
			return this._propertiesDescriptionCollection[_propertiesCollection.IndexOf(property)];
		}

		public string Descriptor
		{
			get
			{
				// Tries the configured key property, then the class's own key property, and
				// finally "[Unknown]". It relies on LoadProperties having run.
				if(GetPropertyValue(FormatString(this._keyProperty)).Length > 0)
					return GetPropertyValue(FormatString(this._keyProperty));
				else if(GetPropertyValue(FormatString(WMI.FindKeyProperty(this._mc))).Length > 0)
					return GetPropertyValue(FormatString(WMI.FindKeyProperty(this._mc)));
				else
					return "[Unknown]";
			}
		}

		public string Description
		{
			get
			{
                try
                {
                    // Any failure reading the qualifier gives an empty description.
                    return _mc.Qualifiers["Description"].Value.ToString().Replace("System.String[]", string.Empty);
                }
                catch (Exception)
                {
                    return string.Empty;
                }
			}
		}

		public string[] Properties
		{
			get
			{
				return this._propertiesArray;
			}
		}



        /// <summary>
        /// Returning null gives the remoted object an infinite lease.
        /// </summary>
        public override Object InitializeLifetimeService()
        {
            return null;
        }
	}
}

/*
 * Wraps one WMI class as a plugin data source. Create stores the display names and class name.
 * LoadInstances queries every instance and wraps each in a WMIInstance that shares one
 * ManagementClass, and Instances returns the array built there. Failures are logged through
 * Plugin.Application.WriteLog and leave an empty array.
 */
using System;
using System.Management;
using System.ComponentModel;
using System.Resources;
using System.Collections;
using Jalrerel.PluginSDK.DataModel;

namespace Jalrerel.SysInfo.WMI
{
	public class WMISysInfo : MarshalByRefObject, Jalrerel.PluginSDK.DataModel.ISysInfo
	{
		private string _displayName;
		private string _category;
		private string _subCategory;
		private string _description;
		private string _className;
		private string _keyField;
		private ManagementClass _mc;
		private ArrayList _instanceArrayList;
		private ISysInfoInstance[] _instances;

		public WMISysInfo()
		{
		}

		public string DisplayName
		{
			get
			{
				return _displayName;
			}
		}

		public string Category
		{
			get
			{
				return _category;
			}
		}

		public string SubCategory
		{
			get
			{
				return _subCategory;
			}
		}

		public string Description
		{
			get
			{
				try
				{
					// Each read opens a separate class object with a 30 second timeout; the final
					// true requests amended qualifiers, where localized descriptions live. It
					// replaces and disposes _mc, but instances already built keep the reference
					// they were given.
					ManagementNamedValueCollection context = new ManagementNamedValueCollection();
					context.Add("__GET_EXTENSIONS", false);
					context.Add("__PATH", true);
					context.Add("__GET_EXT_KEYS", false);
					context.Add("__CLASS", true);
					ObjectGetOptions getOptions = new ObjectGetOptions(context, new TimeSpan(0, 0, 0, 30), true);  // TimeOut after 30 seconds
					_mc = new ManagementClass(_className, getOptions);
					this._description = _mc.Qualifiers["Description"].Value.ToString().Replace("System.String[]", string.Empty);
					_mc.Dispose();
				}
				catch(Exception)
				{
					this._description = string.Empty;
				}
				return _description;
			}
		}

		public ISysInfoInstance[] Instances
		{
			get
			{
				return _instances;
			}
		}

		public void LoadInstances()
		{
			// A previously loaded class object is released before the query runs again.
			if(_mc != null)
			{
				_mc.Dispose();
				_mc = null;
			}
			_instanceArrayList = new ArrayList();

			ManagementNamedValueCollection context = new ManagementNamedValueCollection();
			context.Add("__GET_EXTENSIONS", true);
			context.Add("__PATH", true);
			context.Add("__GET_EXT_KEYS", false);
			context.Add("__CLASS", true);
			// Amended qualifiers on the class supply the Values, ValueMap and Description text
			// used for formatting. The enumeration itself skips them and returns immediately.
			ObjectGetOptions getOptions = new ObjectGetOptions(context, TimeSpan.MaxValue, true);
			EnumerationOptions enumerationOptions = new EnumerationOptions();
			enumerationOptions.UseAmendedQualifiers = false;
			enumerationOptions.ReturnImmediately = true;
			_mc = new ManagementClass(_className, getOptions);
			if(_mc != null)
			{
				ManagementObjectCollection instances = null;
				try
				{
					instances = _mc.GetInstances(enumerationOptions);
				}
				catch(Exception e)
				{
                    Plugin.Application.WriteLog(_className + ": Exception when loading instances: " + e.ToString());
				}
				if(instances != null)
				{
					try
					{
						// Starting the enumeration makes query errors surface here, before any
						// wrapper is built. Any exception gives an empty instance array.
						instances.GetEnumerator().MoveNext();
						instances.GetEnumerator().Reset();
						foreach(ManagementObject mo in instances)
						{
							break;
						}
					}
					catch(Exception e2)
					{
                        Plugin.Application.WriteLog(_className + ": Exception when loading instances: " + e2.ToString());
						_instances = new WMIInstance[0];
						return;
					}

					try
					{
						foreach(ManagementObject mo in instances)
						{
							if(mo != null)
							{
								try
								{
									// Services whose AcceptPause is false are skipped. An error
									// reading that property is ignored, and the service is kept.
									if(_className.Equals("Win32_Service") && mo["AcceptPause"] != null && mo["AcceptPause"].ToString().ToLower().Equals("false"))
										continue;
								}
								catch(ManagementException)
								{
								}
								// Every wrapper shares this class object. A null _keyField lets
								// LoadProperties find the key from the schema.
								WMIInstance wmii = new WMIInstance();
								wmii._mc = _mc;
								wmii._mo = mo;
								wmii._keyProperty = _keyField;
								wmii.LoadProperties();
								_instanceArrayList.Add(wmii);
							}
						}
					}
					catch(Exception e2)
					{
                        // A failure partway through discards every instance gathered so far.
                        Plugin.Application.WriteLog("Exception when loading instances from " + _className + ": " + e2.ToString());
						_instances = new WMIInstance[0];
						return;
					}
				}
			}
			_instances = new WMIInstance[_instanceArrayList.Count];
			for(int i=0;i<_instanceArrayList.Count;i++)
			{
				_instances[i] = (WMIInstance)_instanceArrayList[i];
			}
		}

		/// <summary>
		/// Leaves _keyField unset, so the key comes from FindKeyProperty.
		/// </summary>
		public void Create(string displayName, string category, string subCategory, string className)
		{
			this._category = category;
			this._className = className;
			this._displayName = displayName;
			this._subCategory = subCategory;
		}

		public void Create(string displayName, string category, string subCategory, string className, string keyField)
		{
			this._category = category;
			this._className = className;
			this._displayName = displayName;
			this._subCategory = subCategory;
			this._keyField = keyField;
		}




        public override Object InitializeLifetimeService()
        {
            return null;
        }
	}
}

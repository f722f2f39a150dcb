/*
 * Turns raw WMI property values into display strings, using the class schema's qualifiers to pick
 * a format. GetPropertyValue is the entry point: it switches on the property's CIM type, formats
 * strings, booleans and dates itself, and follows a reference to show the target object's key
 * property. Arrays are formatted element by element, and other scalars go to GetMappedPropValue.
 * That method tries, in order, MappingStrings unit scaling, Values/ValueMap lookups, a bit-flag
 * decode of Values and a Units "bytes" scale, then falls back to the value's plain text.
 * FindKeyProperty picks the property that names an instance and is shared with the instance code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Management;

namespace Jalrerel.SysInfo.WMI
{
	public class WMI
	{
		/// <summary>
		/// The private constructor stops instances from being made; every member is static.
		/// </summary>
		private WMI()
		{
		}

		/// <summary>
		/// Scans properties in collection order and returns the first whose "key" qualifier reads
		/// as true. If that key's name ends in KeyString or DeviceID, DeviceID is preferred when
		/// the class has it, then Name. Otherwise the key's own name is used. With no key qualifier
		/// at all, "Name" is returned without checking that the class has it.
		/// </summary>
		public static string FindKeyProperty(ManagementClass mc)
		{
			foreach(PropertyData pd in mc.Properties)
			{
				foreach(QualifierData qd in pd.Qualifiers)
				{
					// The qualifier value is compared as lowercased text, so a boolean True
					// matches through its "True" string.
					if(qd.Name.Equals("key") && qd.Value.ToString().ToLower().StartsWith("true"))
					{
						if(pd.Name.EndsWith("KeyString") || pd.Name.EndsWith("DeviceID"))
						{
                            if (mc.Properties != null && mc.Properties.Count > 0 && mc.Properties["DeviceID"] != null)
							{
								return "DeviceID";
							}
                            if (mc.Properties != null && mc.Properties.Count > 0 && mc.Properties["Name"] != null)
							{
								return "Name";
							}
						}
						return pd.Name;
					}
				}
			}
			return "Name";
		}

		/// <summary>
		/// Linear search by exact, case-sensitive name, used so the collection indexers are only
		/// reached for names known to be present.
		/// </summary>
		private static bool PropertyDataContainsName(PropertyDataCollection pdc, string name)
		{
			foreach(PropertyData pd in pdc)
			{
                if (pd != null && pd.Name.Equals(name))
					return true;
			}
			return false;
		}

		private static bool QualifierDataContainsName(QualifierDataCollection qdc, string name)
		{
			foreach(QualifierData qd in qdc)
			{
                if (qd != null && qd.Name.Equals(name))
                    return true;
			}
			return false;
		}

		/// <summary>
		/// The checks run in a fixed order and the first block that returns wins. Once the
		/// MappingStrings block is entered it always returns, so the later ValueMap, Values and
		/// Units blocks only see properties without that qualifier.
		/// </summary>
		private static string GetMappedPropValue(ManagementClass mc, string propName, object value)
		{
			if(mc != null 
				&& mc.Properties != null 
				&& mc.Properties.Count > 0 
				&& PropertyDataContainsName(mc.Properties, propName)
				&& mc.Properties[propName].Qualifiers != null 
				&& mc.Properties[propName].Qualifiers.Count > 0 
				&& QualifierDataContainsName(mc.Properties[propName].Qualifiers, "MappingStrings")
				&& mc.Properties[propName].Qualifiers["MappingStrings"].Value != null)
			{
				// Multiple mapping strings are joined with ", ", so only a property with a single
				// entry can equal the tokens below; for example {"WMI:"} joins to "WMI:", which is
				// compared case-sensitively.
				string currMappingStrings = string.Join(", ", (string[])mc.Properties[propName].Qualifiers["MappingStrings"].Value);
				if(currMappingStrings.Equals("WMI:"))
				{
					// The value is taken as bytes and shown in the largest binary unit below it,
					// rounded to one decimal: 1536 gives 1536/1024 = 1.5, so "1.5 KB". Values
					// under 1024 match no range and reach the tagged fallback.
					double val = double.Parse(value.ToString());
					if(val < Math.Pow(2,20) && val >= Math.Pow(2,10))
					{
						val /= Math.Pow(2,10);
						val = Math.Round(val, 1);
						return val.ToString() + " KB";
					}
					if(val < Math.Pow(2,30) && val >= Math.Pow(2,20))
					{
						val /= Math.Pow(2,20);
						val = Math.Round(val, 1);
						return val.ToString() + " MB";
					}
					if(val < Math.Pow(2,40) && val >= Math.Pow(2,30))
					{
						val /= Math.Pow(2,30);
						val = Math.Round(val, 1);
						return val.ToString() + " GB";
					}
					if(val < Math.Pow(2,50) && val >= Math.Pow(2,40))
					{
						val /= Math.Pow(2,40);
						val = Math.Round(val, 1);
						return val.ToString() + " TB";
					}
					if(val < Math.Pow(2,60) && val >= Math.Pow(2,50))
					{
						val /= Math.Pow(2,50);
						val = Math.Round(val, 1);
						return val.ToString() + " PB";
					}
					if(val >= Math.Pow(2, 60))
					{
						val /= Math.Pow(2,60);
						val = Math.Round(val, 1);
						return val.ToString() + " EB";
					}
				}
				else if(currMappingStrings.ToLower().Equals("wmi:kbytes"))
				{
					// The value is in kilobytes, so each range is one unit higher than in the
					// bytes case: 2048 gives 2048/1024 = 2, so "2 MB".
					double val = double.Parse(value.ToString());
					if(val < Math.Pow(2,20) && val >= Math.Pow(2,10))
					{
						val /= Math.Pow(2,10);
						val = Math.Round(val, 1);
						return val.ToString() + " MB";
					}
					if(val < Math.Pow(2,30) && val >= Math.Pow(2,20))
					{
						val /= Math.Pow(2,20);
						val = Math.Round(val, 1);
						return val.ToString() + " GB";
					}
					if(val < Math.Pow(2,40) && val >= Math.Pow(2,30))
					{
						val /= Math.Pow(2,30);
						val = Math.Round(val, 1);
						return val.ToString() + " TB";
					}
					if(val < Math.Pow(2,50) && val >= Math.Pow(2,40))
					{
						val /= Math.Pow(2,40);
						val = Math.Round(val, 1);
						return val.ToString() + " PB";
					}
					if(val < Math.Pow(2,60) && val >= Math.Pow(2,50))
					{
						val /= Math.Pow(2,50);
						val = Math.Round(val, 1);
						return val.ToString() + " EB";
					}
					if(val >= Math.Pow(2, 60))
					{
						val /= Math.Pow(2,60);
						val = Math.Round(val, 1);
						return val.ToString() + " ZB";
					}
				}
				else if(currMappingStrings.ToLower().Equals("wmi:mbytes"))
				{
					// The value is in megabytes: 1048576 lies in the 2^20 range, and dividing by
					// 2^20 gives 1, so "1 TB".
					double val = double.Parse(value.ToString());
					if(val < Math.Pow(2,20) && val >= Math.Pow(2,10))
					{
						val /= Math.Pow(2,10);
						val = Math.Round(val, 1);
						return val.ToString() + " GB";
					}
					if(val < Math.Pow(2,30) && val >= Math.Pow(2,20))
					{
						val /= Math.Pow(2,20);
						val = Math.Round(val, 1);
						return val.ToString() + " TB";
					}
					if(val < Math.Pow(2,40) && val >= Math.Pow(2,30))
					{
						val /= Math.Pow(2,30);
						val = Math.Round(val, 1);
						return val.ToString() + " PB";
					}
					if(val < Math.Pow(2,50) && val >= Math.Pow(2,40))
					{
						val /= Math.Pow(2,40);
						val = Math.Round(val, 1);
						return val.ToString() + " EB";
					}
					if(val < Math.Pow(2,60) && val >= Math.Pow(2,50))
					{
						val /= Math.Pow(2,50);
						val = Math.Round(val, 1);
						return val.ToString() + " ZB";
					}
					if(val >= Math.Pow(2, 60))
					{
						val /= Math.Pow(2,60);
						val = Math.Round(val, 1);
						return val.ToString() + " YB";
					}
				}
				else if(currMappingStrings.ToLower().Equals("wmi:deciseconds"))
				{
					// Tenths of a second are divided by ten: 125 becomes "12.5 sec".
					double t = double.Parse(value.ToString());
					t /= 10;
					return t.ToString() + " sec";
				}
				else if(currMappingStrings.ToLower().Equals("wmi:capital percent") && propName.ToLower().Equals("loadpercentage"))
				{
					// Only LoadPercentage values of 100 or more get the percent sign here; lower
					// values fall through to the tagged fallback.
					if(double.Parse(value.ToString()) >= 100)
						return value.ToString() + " %";
				}
				else if(currMappingStrings.ToLower().Equals("wmi:percentage"))
				{
					return value.ToString() + " %";
				}
				// Unhandled mapping strings and values outside every range come back tagged with
				// "Unmapped". LoadProperties drops such values unless the property is the key.
				return value.ToString() + " [Unmapped MappingStrings: " + currMappingStrings + "]";
			}

			if(mc != null 
				&& mc.Properties != null 
				&& mc.Properties.Count > 0 
				&& PropertyDataContainsName(mc.Properties, propName)
				&& mc.Properties[propName].Qualifiers != null 
				&& mc.Properties[propName].Qualifiers.Count > 0 
				&& QualifierDataContainsName(mc.Properties[propName].Qualifiers, "ValueMap") 
				&& mc.Properties[propName].Qualifiers["ValueMap"].Value != null 
				&& QualifierDataContainsName(mc.Properties[propName].Qualifiers, "Values") 
				&& mc.Properties[propName].Qualifiers["Values"].Value != null)
			{
				// Finds the value among the Values entries and returns the ValueMap entry at the
				// same index; with no match it falls through to the next block.
				Array values = (Array)mc.Properties[propName].Qualifiers["Values"].Value;
				Array valueMap = (Array)mc.Properties[propName].Qualifiers["ValueMap"].Value;
				int i = 0;
				foreach(object o in values)
				{
					if(o.ToString().Equals(value.ToString()))
						return valueMap.GetValue(i).ToString();
					i++;
				}
			}


			if(mc != null 
				&& mc.Properties != null 
				&& mc.Properties.Count > 0 
				&& PropertyDataContainsName(mc.Properties, propName)
				&& mc.Properties[propName].Qualifiers != null 
				&& mc.Properties[propName].Qualifiers.Count > 0 
				&& QualifierDataContainsName(mc.Properties[propName].Qualifiers, "Values") 
				&& mc.Properties[propName].Qualifiers["Values"].Value != null 
				&& QualifierDataContainsName(mc.Properties[propName].Qualifiers, "ValueMap") 
				&& mc.Properties[propName].Qualifiers["ValueMap"].Value != null)
			{
				// Reverse lookup: finds the value among the ValueMap keys and returns the Values
				// name at the same index. For example, ValueMap {"1","2"} with Values
				// {"Other","Unknown"} and value 2 gives "Unknown".
				Array valueKeys = (Array)mc.Properties[propName].Qualifiers["ValueMap"].Value;
				Array valueNames = (Array)mc.Properties[propName].Qualifiers["Values"].Value;
				int i = 0;
				foreach(object o in valueKeys)
				{
					if(o.ToString().Equals(value.ToString()))
						return valueNames.GetValue(i).ToString();
					i++;
				}
			}


			if(mc != null 
				&& mc.Properties != null 
				&& mc.Properties.Count > 0 
				&& PropertyDataContainsName(mc.Properties, propName)
				&& mc.Properties[propName].Qualifiers != null 
				&& mc.Properties[propName].Qualifiers.Count > 0 
				&& QualifierDataContainsName(mc.Properties[propName].Qualifiers, "ValueMap") 
				&& mc.Properties[propName].Qualifiers["ValueMap"].Value != null)
			{
				// With only ValueMap, the value is used as a position: a value of 3 returns the
				// fourth entry. A value beyond the array falls through.
				Array valueMap = (Array)mc.Properties[propName].Qualifiers["ValueMap"].Value;
				for(int i=0;i<valueMap.Length;i++)
				{
					if(int.Parse(value.ToString()) == i)
						return valueMap.GetValue(i).ToString();
				}
			}


			if(mc != null 
				&& mc.Properties != null 
				&& mc.Properties.Count > 0 
				&& PropertyDataContainsName(mc.Properties, propName)
				&& mc.Properties[propName].Qualifiers != null 
				&& mc.Properties[propName].Qualifiers.Count > 0 
				&& QualifierDataContainsName(mc.Properties[propName].Qualifiers, "Values") 
				&& mc.Properties[propName].Qualifiers["Values"].Value != null)
			{
				// With only Values, the value is read as bit flags, and an exact power 2^i returns
				// that single name. For example, 5 with Values {"A","B","C"} sets bits 1 and 4,
				// which builds "A, C, " and is trimmed to "A, C". A value of 0 returns an empty
				// string. This block always returns.
				string rString = string.Empty;
				Array values = (Array)mc.Properties[propName].Qualifiers["Values"].Value;
				for(int i=0;i<values.Length;i++)
				{
					if(int.Parse(value.ToString()) == Math.Pow(2, i))
					{
						return values.GetValue(i).ToString();
					}
					if((int.Parse(value.ToString()) & (int)Math.Pow(2, i)) != 0)
					{
						rString += values.GetValue(i).ToString() + ", ";
					}
				}
				if(rString.EndsWith(", "))
				{
					rString = rString.Remove(rString.Length - 2, 2);  // Remove trailing ", "
				}
				return rString;
			}


			// Values with a Units qualifier of "bytes" are shown in whole units with thousands
			// separators, switching unit at 16 KiB, 16 MiB and 16 GiB. For example, 20000 bytes
			// gives 19.53, which rounds to "20 KB". Anything below 16384 falls through to plain
			// text.
			double bytes = 0;
			if(double.TryParse(value.ToString(), out bytes)
				&& QualifierDataContainsName(mc.Properties[propName].Qualifiers, "Units")
				&& mc.Properties[propName].Qualifiers["Units"].Value.ToString().ToLower().Equals("bytes"))
			{
				if(bytes < Math.Pow(2,24) && bytes >= Math.Pow(2,14))
				{
					bytes /= Math.Pow(2,10);
					bytes = Math.Round(bytes, 0);
					return bytes.ToString("#,##0") + " KB";
				}
				if(bytes < Math.Pow(2,34) && bytes >= Math.Pow(2,24))
				{
					bytes /= Math.Pow(2,20);
					bytes = Math.Round(bytes, 0);
					return bytes.ToString("#,##0") + " MB";
				}
				if(bytes >= Math.Pow(2,34) )
				{
					bytes /= Math.Pow(2,30);
					bytes = Math.Round(bytes, 0);
					return bytes.ToString("#,##0") + " GB";
				}
			}

			// The plain text is also the result when a lookup block above found no match.
			return value.ToString();

		}


		/// <summary>
		/// mc supplies the schema qualifiers and pd the instance's value, so both must describe the
		/// same class.
		/// </summary>
		public static string GetPropertyValue(ManagementClass mc, PropertyData pd)
		{
			if(pd.IsArray)
			{
				// At most 15 elements are formatted, each through the property's qualifiers and
				// joined with ", ". Once the fifteenth is appended the loop stops and "..." is
				// added.
				System.Array array = (System.Array)pd.Value;
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				int i = 0;
				bool didBreak = false;
				foreach(object o in array)
				{
					sb.Append(GetMappedPropValue(mc, pd.Name, o) + ", ");
					i++;
					if(i == 15)
					{
						didBreak = true;
						break;
					}
				}
                try
                {
                    if (sb.ToString().EndsWith(", "))
                        sb = sb.Remove(sb.Length - 2, 2);
                }
                catch (Exception)
                {
                }
				if(didBreak)
					sb.Append("...");
				return sb.ToString();
			}
			else if(pd.Type.Equals(CimType.String))
			{
				return pd.Value.ToString().Trim();
			}
			else if(pd.Type.Equals(CimType.Boolean))
			{
				return pd.Value.ToString().Replace("True","Yes").Replace("False", "No");
			}
			else if(pd.Type.Equals(CimType.DateTime))
			{
				// CIM datetimes end in a sign and three offset digits such as "+060". Removing the
				// last four characters leaves "yyyyMMddHHmmss.ffffff" to parse, and the offset is
				// ignored. The null provider means the current culture.
				string dtFormat = "yyyyMMddHHmmss.FFFFFF";
				string date = pd.Value.ToString();
				date = date.Remove(date.Length - 4, 4);  // Remove timezone offset
				return DateTime.ParseExact(date, dtFormat, null).ToString("d MMM yyyy HH:mm:ss");
			}
			else if(pd.Type.Equals(CimType.Reference) || pd.Type.Equals(CimType.Object))
			{
				string rString = string.Empty;
				// The value is an object path. The target object and its class are opened, its key
				// property is found, and that property is formatted recursively, so the reference
				// shows as the target's key value. Both objects are disposed before returning.
				ManagementObject moinst = new ManagementObject(pd.Value.ToString());
				ManagementClass mc2 = new ManagementClass(moinst.ClassPath);
				string idProp = FindKeyProperty(mc2);
				rString =  GetPropertyValue(mc2, moinst.Properties[idProp]);
				mc2.Dispose();
				moinst.Dispose();
				return rString;
			}
			else
			{
				// Every other scalar type goes through the qualifier-driven formatting.
				return GetMappedPropValue(mc, pd.Name, pd.Value);
			}
		}

	}
}

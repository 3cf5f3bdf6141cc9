/*
 * Runs WMI queries and static WMI class methods and turns the results into lists of
 * RegDataDictionary. Query calls connect a ManagementScope, run a ManagementObjectSearcher and map
 * each ManagementObject through a converter. Method calls copy a parameter object's properties
 * onto the method's in-parameters by name, invoke the method on a ManagementClass, and hand the
 * cmdletOutput value to a converter that defaults to DefaultConvertFunc. The per-namespace helpers
 * only fix the scope string, and a call with no method name uses Get. A failed connection or class
 * bind yields an empty list, while errors during a search or an invocation surface as
 * WmiException.
 */
using TorvaTra.RALTALIX.CustomExtensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Reflection;

namespace TorvaTra.RALTALIX.WMI
{
    public static class WMIUtil
    {
        /// <summary>
        /// Namespace paths passed as the scope to the query and method helpers below.
        /// </summary>
        public const string RootCimv2 = "Root\\Cimv2";
        public const string RootStandardCimv2 = "Root\\StandardCimv2";
        public const string RootMSWindowsSMB = "ROOT\\Microsoft\\Windows\\SMB";
        public const string RootMicrosoftDns = "ROOT\\MicrosoftDns";

        public static List<RegDataDictionary> GetRootCimv2Data(string query)
        {
            return GetWmiData(RootCimv2, query);
        }

        public static List<RegDataDictionary> GetRootStandardCimv2Data(string query)
        {
            return GetWmiData(RootStandardCimv2, query);
        }

        public static List<RegDataDictionary> GetRootMSWindowsSMBData(string query)
        {
            return GetWmiData(RootMSWindowsSMB, query);
        }

        public static List<RegDataDictionary> GetRootMicrosoftDnsData(string query)
        {
            return GetWmiData(RootMicrosoftDns, query);
        }

        public static List<RegDataDictionary> GetRootMicrosoftDnsData(string query, Func<ManagementObject, RegDataDictionary> func)
        {
            return GetWmiData(RootMicrosoftDns, query, func);
        }

        public const string RootMSWindowsDns = "ROOT\\Microsoft\\Windows\\DNS";
        public static List<RegDataDictionary> GetRootMSWindowsDnsData<T>(string path, T parameters)
        {
            return GetManagementClassStaticGetResult<T>(RootMSWindowsDns, path, parameters);
        }
        public static List<RegDataDictionary> GetRootMSWindowsDnsData<T>(string path, T parameters, Func<object, List<RegDataDictionary>> func)
        {
            return GetManagementClassStaticGetResult<T>(RootMSWindowsDns, path, parameters, func);
        }
        public static List<RegDataDictionary> GetRootMSWindowsDnsData<T>(string path, string method, T parameters)
        {
            return GetManagementClassStaticGetResult<T>(RootMSWindowsDns, path, method, parameters);
        }

        public const string RootMSWindowsDhcp = "ROOT\\Microsoft\\Windows\\DHCP";
        public static List<RegDataDictionary> GetRootMSWindowsDhcpData<T>(string path, T parameters)
        {
            return GetManagementClassStaticGetResult<T>(RootMSWindowsDhcp, path, parameters);
        }
        public static List<RegDataDictionary> GetRootMSWindowsDhcpData<T>(string path, string method, T parameters)
        {
            return GetManagementClassStaticGetResult<T>(RootMSWindowsDhcp, path, method, parameters);
        }
        public static List<RegDataDictionary> GetRootMSWindowsDhcpData<T>(string path, T parameters, Func<object, List<RegDataDictionary>> func)
        {
            return GetManagementClassStaticGetResult<T>(RootMSWindowsDhcp, path, parameters, func);
        }

        /// <summary>
        /// Turns a cmdletOutput value into records. Null gives an empty list, a single object gives
        /// one record, and an enumerable gives one record per element, each made through ToRegData.
        /// </summary>
        public static List<RegDataDictionary> DefaultConvertFunc(object source)
        {
            List<RegDataDictionary> ret = new List<RegDataDictionary>();
            if (source == null) { return ret; }
            foreach (ManagementBaseObject obj in ConvertObjectToManagementBaseObject(source))
            {
                ret.Add(obj.ToRegData());
            }
            return ret;
        }

        public static List<RegDataDictionary> GetWmiData(string scope, string query)
        {
            Func<ManagementObject, RegDataDictionary> fun = (mo) =>
            {
                if (mo == null) { return null; }
                return mo.ToRegData();
            };
            return GetWmiData(scope, query, fun);
        }
        public static List<RegDataDictionary> GetWmiData(string scope, string query, Func<ManagementObject, RegDataDictionary> func)
        {
            return ExecManagementObjectSearch(scope, query, func);
        }

        public static List<RegDataDictionary> GetManagementClassStaticGetResult<T>(string scope, string path, T parameters, Func<object, List<RegDataDictionary>> func)
        {
            return GetManagementClassStaticGetResult<T>(scope, path, null, parameters, func);
        }
        public static List<RegDataDictionary> GetManagementClassStaticGetResult<T>(string scope, string path, T parameters)
        {
            return GetManagementClassStaticGetResult<T>(scope, path, null, parameters);
        }
        public static List<RegDataDictionary> GetManagementClassStaticGetResult<T>(string scope, string path, string method, T parameters)
        {
            return GetManagementClassStaticGetResult(scope, path, method, parameters, DefaultConvertFunc);
        }
        /// <summary>
        /// Returns an empty list without calling WMI when func is null. Only a non-null output
        /// reaches func, so a bind failure, a non-zero return code or a missing cmdletOutput all
        /// end in an empty list.
        /// </summary>
        public static List<RegDataDictionary> GetManagementClassStaticGetResult<T>(string scope, string path, string method, T parameters, Func<object, List<RegDataDictionary>> func)
        {
            List<RegDataDictionary> ret = new List<RegDataDictionary>();
            if (func == null) { return ret; }
            if (string.IsNullOrEmpty(method)) { method = "Get"; }
            object output = ExecManagementClassStaticGetMethod<T>(scope, path, method, parameters);
            if (output != null)
            {
                ret.AddRange(func(output));
            }
            return ret;
        }

        public static object ExecManagementClassStaticGetMethod<T>(string scope, string path, string method, T parameters)
        {
            return ExecManagementClassStaticGetMethod(scope, path, method, parameters, new ObjectGetOptions());
        }
        /// <summary>
        /// Failures while setting parameters or invoking are wrapped in WmiException and escape,
        /// because the catch order means WmiException is not a ManagementException. A
        /// ManagementException from binding the class or fetching its method parameters is
        /// swallowed and gives null.
        /// </summary>
        public static object ExecManagementClassStaticGetMethod<T>(string scope, string path, string method, T parameters, ObjectGetOptions options)
        {
            try
            {
                using (ManagementClass mc = new ManagementClass(scope, path, options))
                {
                    using (ManagementBaseObject inParams = mc.GetMethodParameters(method))
                    {
                        try
                        {
                            inParams.SetInParameters(parameters);
                            ManagementBaseObject output = mc.InvokeMethod(method, inParams, null);
                            if (output == null) { return null; }
                            object returnValue = output["returnValue"];
                            // The method counts as successful when returnValue is absent or its
                            // text equals "0". A returnValue of 5, for instance, makes the call
                            // return null even if cmdletOutput is set.
                            if (returnValue == null || string.Compare(returnValue.ToString(), "0", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                return output["cmdletOutput"];
                            }
                            return null;
                        }
                        catch (ManagementException mex)
                        {
                            throw new WmiException(mex);
                        }
                    }
                }
            }
            catch (ManagementException)
            {
                return null;
            }
            catch (WmiException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Connects before searching. A ManagementException from Connect gives an empty list, as
        /// does a scope that reports not connected or a query with no matches. Each match goes
        /// through func and is added as returned, so nulls from func stay in the list. A
        /// ManagementException during the search becomes WmiException.
        /// </summary>
        public static List<T> ExecManagementObjectSearch<T>(string scope, string query, Func<ManagementObject, T> func)
        {
            List<T> ret = new List<T>();
            ManagementScope s = new ManagementScope(scope);
            ObjectQuery q = new ObjectQuery(query);
            try
            {
                s.Connect();
            }
            catch (ManagementException)
            {
                return ret;
            }
            try
            {
                if (s.IsConnected)
                {
                    using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(s, q))
                    {
                        using (ManagementObjectCollection objs = searcher.Get())
                        {
                            if (objs.Count == 0) { return ret; }
                            foreach (ManagementObject mo in objs)
                            {
                                ret.Add(func(mo));
                            }
                        }
                    }
                }
                return ret;
            }
            catch (ManagementException mex)
            {
                throw new WmiException(mex);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Yields lazily, so a null source gives nothing, and an element that is not a
        /// ManagementBaseObject throws InvalidCastException only when the caller reaches it. A
        /// value that IsArrayOrIEnumerable rejects is cast and yielded alone; otherwise each
        /// element is cast in turn.
        /// </summary>
        public static IEnumerable<ManagementBaseObject> ConvertObjectToManagementBaseObject(object source)
        {
            if (source == null) { yield break; }
            if (!source.IsArrayOrIEnumerable())
            {
                yield return (ManagementBaseObject)source;
            }
            else
            {
                foreach (object o in (IEnumerable)source)
                {
                    yield return (ManagementBaseObject)o;
                }
            }
        }

        /// <summary>
        /// Fills WMI in-parameters from the public properties of src's runtime type, matching names
        /// while ignoring case. SingleOrDefault throws if two properties match one parameter, such
        /// as Name and name. Parameters with no matching property or a null value are left
        /// untouched.
        /// </summary>
        private static void SetInParameters<T>(this ManagementBaseObject inParams, T src)
        {
            PropertyInfo[] properties = src.GetType().GetProperties();
            if (properties == null || properties.Length == 0) { return; }
            foreach (PropertyData trgProp in inParams.Properties)
            {
                PropertyInfo property = properties.SingleOrDefault(o => string.Compare(o.Name, trgProp.Name, StringComparison.OrdinalIgnoreCase) == 0);
                if (property == null) { continue; }
                object value = property.GetValue(src);
                if (value == null) { continue; }
                Type valueType = value.GetType();
                // Array parameters always get an array. An array value is set as is, another
                // enumerable is copied to object[], and a single value is wrapped. So a List
                // holding "a" and "b" becomes an object[] of "a" and "b", and a lone "a" becomes
                // an object[] with one item.
                if (trgProp.IsArray)
                {
                    if (value.IsArrayOrIEnumerable())
                    {
                        if (valueType.IsArray)
                        {
                            trgProp.Value = value;
                        }
                        else
                        {
                            trgProp.Value = ((IEnumerable)value).Cast<object>().ToArray();
                        }
                    }
                    else
                    {
                        trgProp.Value = new object[] { value };
                    }
                }
                else
                {
                    trgProp.Value = value;
                }
            }
        }

    }
}

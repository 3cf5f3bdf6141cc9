/*
 * Turns the results of a PowerShell command into objects derived from DirectXmlBase, and builds
 * the expression trees that read each named property from a result object. If the source type is
 * object or has a real property with that name, the base class builds the read. Otherwise the read
 * goes through a public "Item" indexer keyed by the property name, or through a static
 * GetObjectPropertyValue call. GetPSData runs the command through PSCommandUtil and wraps each
 * result object with a creation function. One path checks first that the machine is a domain
 * controller; the other skips that check.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Management.Automation;
using System.Reflection;
using TorvaTra.RALTALIX.Properties;

namespace TorvaTra.RALTALIX.ActiveDirectory
{
    public class ADDirectXml : DirectXmlBase
    {
        public ADDirectXml(object? source)
        {
            SetProperties(source);
        }

        /// <summary>
        /// When builder is null, a new one is created and written back through the ref parameter,
        /// so the variables and conditions added below go into the same builder that the caller
        /// keeps using.
        /// </summary>
        protected override Expression CreatePropertyValueExpression(Expression fromInstanceExpression,
            string propertyName, ref DirectXmlExpressionBuilder? builder)
        {
            if (builder == null)
            {
                builder = new DirectXmlExpressionBuilder();
            }

            if (fromInstanceExpression == null) { return null; }
            Type? fromType = fromInstanceExpression.Type;
            PropertyInfo p = fromType.GetProperty(propertyName);
            // Object-typed sources, and types that declare a property with this exact name, are
            // left to the base class.
            if (typeof(Object) == fromType || p != null)
            {
                return base.CreatePropertyValueExpression(fromInstanceExpression, propertyName, ref builder);
            }
            else
            {
                PropertyInfo itemProperty = fromType.GetProperty("Item", BindingFlags.Public | BindingFlags.Instance);
                if (itemProperty == null)
                {
                    // If there is no indexer, the value is looked up at run time by name.
                    // FlattenHierarchy lets the static method be found on a base type.
                    return Expression.Call(GetType().GetMethod("GetObjectPropertyValue", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy),
                                   fromInstanceExpression,
                                   Expression.Constant(propertyName));
                }
                else
                {
                    Type propType = itemProperty.PropertyType;
                    var c = Expression.Constant(propertyName);
                    var pItemExpression = Expression.Property(fromInstanceExpression, "Item", c);
                    var p1 = builder.CreateVariable(pItemExpression.Type, "item");
                    // The item variable gets null when the instance is null at run time. For
                    // example, "Name" becomes item = instance != null ? (T)instance["Name"] :
                    // null.
                    builder.AppendCondition(Expression.NotEqual(fromInstanceExpression, Expression.Constant(null, fromType))
                        , Expression.Assign(p1, Expression.Convert(pItemExpression, p1.Type))
                        , Expression.Assign(p1, Expression.Constant(null, p1.Type)));

                    // Indexer results that expose a Value member are unwrapped one more level;
                    // items without it are returned as they are.
                    PropertyInfo valueProperty = propType.GetProperty("Value");
                    if (valueProperty == null)
                    {
                        return p1;
                    }

                    var p2 = builder.CreateVariable(valueProperty.PropertyType, null);
                    var pValueExpression = Expression.Property(p1, valueProperty);
                    Type rt = pValueExpression.Type;
                    // A second null guard lets a missing item give null instead of reading Value
                    // through a null reference.
                    builder.AppendCondition(Expression.NotEqual(p1, Expression.Constant(null, p1.Type))
                        , Expression.Assign(p2, Expression.Convert(pValueExpression, rt))
                        , Expression.Assign(p2, Expression.Constant(null, rt)));

                    return p2;
                }
            }
        }

        /// <summary>
        /// The creation function is built for a source of type object, so each command result is
        /// passed to it as it comes.
        /// </summary>
        internal static IReadOnlyList<T> GetPSData<T>(string cmd) where T : DirectXmlBase
        {
            Func<object, T> createFunc = GetCreateInstanceFunc<T>(typeof(object));
            return GetPSData<T>(cmd, createFunc);
        }

        internal static IReadOnlyList<T> GetPSData<T>(string cmd, Func<object, T> func) where T : DirectXmlBase
        {
            // Throws InstallModuleNotFoundException on any machine that is not a domain
            // controller.
            if (!CurrentMachine.IsDomainController)
                throw new InstallModuleNotFoundException(Resources.Msg_Info_NotInstalledActiveDirectoryFeature);
            return GetPSDataPassInstallCheck(cmd, func);
        }

        /// <summary>
        /// For callers that do their own domain-controller check before calling.
        /// </summary>
        internal static IReadOnlyList<T> GetPSDataPassInstallCheck<T>(string cmd, Func<object, T> func) where T : DirectXmlBase
        {
            IReadOnlyList<object> list = PSCommandUtil.GetCmdResultData(cmd, null);
            return ToDirectXmlList(list,
                o => func(o));
        }
    }
}

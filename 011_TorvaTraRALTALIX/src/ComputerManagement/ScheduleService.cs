/*
 * Reads a scheduled task's definition from the Task Scheduler COM service by late binding and
 * reshapes its XML for easier consumption. A caller creates the service and calls Connect.
 * GetTaskXml then walks folder, task and definition to fetch the raw XML text. GetCustomTaskXml
 * reloads that text without comments or namespaces and rewrites the Triggers and Actions sections:
 * unknown trigger elements are wrapped as CustomTrigger, simple event subscriptions gain basic
 * fields, and every trigger and action gets an Order child. Dispose releases the COM object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.ComputerManagement
{
    public class ScheduleService : IDisposable
    {
        /// <summary>
        /// Known trigger element names, lowercased with en-US culture so the lookup in
        /// ConvertCustomTriggerElementName ignores case.
        /// </summary>
        private static List<string> triggerTypes = new List<string>()
            {
                "TimeTrigger",
                "CalendarTrigger",
                "LogonTrigger",
                "BootTrigger",
                "IdleTrigger",
                "EventTrigger",
                "RegistrationTrigger",
                "SessionStateChangeTrigger"
            }.Select(o => o.ToLower(new CultureInfo("en-US"))).ToList();

        /// <summary>
        /// Type resolved from the ProgID; every COM call, including those on folder, task and
        /// definition objects, goes through its InvokeMember.
        /// </summary>
        private Type comType = null;

        private object comObj = null;

        private bool disposed = false;

        public ScheduleService()
        {
            // If the ProgID is not registered, GetTypeFromProgID returns null and CreateInstance
            // then throws.
            this.comType = Type.GetTypeFromProgID("Schedule.Service");
            this.comObj = Activator.CreateInstance(this.comType);
        }

        ~ScheduleService()
        {
            Dispose(false);
        }

        public void Connect()
        {
            this.Connect("localhost");
        }

        /// <summary>
        /// Must be called before GetTaskXml or GetCustomTaskXml, because the scheduler service only
        /// answers queries once connected.
        /// </summary>
        public void Connect(string computer)
        {
            this.comType.InvokeMember(
                "Connect",
                BindingFlags.InvokeMethod,
                null,
                this.comObj,
                new object[] { computer },
                CultureInfo.CurrentCulture);
        }

        public IXPathNavigable GetCustomTaskXml(string path, string name)
        {
            try
            {
                string task_xml = this.GetTaskXml(path, name);
                XmlDocument task_doc = new XmlDocument();
                XmlDocument new_doc = new XmlDocument();

                task_doc.LoadXml(task_xml);

                // The document is saved and read back so the reader can drop comments and
                // namespaces on the way; the unprefixed XPath queries below depend on that.
                using (MemoryStream ms = new MemoryStream())
                {
                    task_doc.Save(ms);

                    ms.Flush();
                    ms.Position = 0;

                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.IgnoreComments = true;
                    XmlReader xr = XmlReader.Create(ms, settings);

                    using (XmlReaderEx xr_custom = new XmlReaderEx(xr))
                    {
                        xr_custom.IgnoreNamespace = true;
                        new_doc.Load(xr_custom);
                    }
                }

                // Order matters: unknown triggers are renamed first, so ImportTriggerOrder numbers
                // all of them as one CustomTrigger group.
                XmlNode triggers = new_doc.SelectSingleNode("/Task/Triggers");
                if (triggers != null)
                {
                    ConvertCustomTriggerElementName(triggers);
                    ImportEventTriggerSubscriptionXml(triggers);
                    ImportTriggerOrder(triggers);
                }

                XmlNode actions = new_doc.SelectSingleNode("/Task/Actions");
                if (actions != null)
                {
                    ImportActionOrder(actions);
                }

                return new_doc;
            }
            catch (XmlException ex)
            {
                // Only XML parse errors are rewrapped, with the task name added to the message;
                // COM errors propagate unchanged.
                throw new XmlException($"{ex.Message} ( Task Name : {name} )");
            }

        }

        public string GetTaskXml(string path, string name)
        {
            // Path normalisation: null or "" becomes the root "\", and "\Folder\" becomes
            // "\Folder", while the root itself stays unchanged.
            if (string.IsNullOrEmpty(path))
            {
                path = @"\";
            }

            if (path != @"\")
            {
                path = path.TrimEnd('\\');
            }

            object folderData = this.comType.InvokeMember("GetFolder", BindingFlags.InvokeMethod, null, this.comObj,
                    new object[] { path }, CultureInfo.CurrentCulture);

            // A null result at any step of the folder, task and definition walk ends the walk and
            // returns null.
            if (folderData == null)
            {
                return null;
            }

            object taskData = this.comType.InvokeMember("GetTask", BindingFlags.InvokeMethod, null, folderData,
                    new object[] { name }, CultureInfo.CurrentCulture);

            if (taskData == null)
            {
                return null;
            }

            object definitionData = this.comType.InvokeMember("Definition", BindingFlags.GetProperty, null, taskData,
                    null, CultureInfo.CurrentCulture);

            if (definitionData == null)
            {
                return null;
            }

            return (string)this.comType.InvokeMember("XmlText", BindingFlags.GetProperty, null, definitionData,
                    null, CultureInfo.CurrentCulture);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            // Releases the runtime-callable wrapper around the service object; comObj must not be
            // used afterwards.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.comObj);
            disposed = true;
        }

        #region XML Extention

        private static void ConvertCustomTriggerElementName(XmlNode triggers)
        {
            // Targets are collected first because calling ReplaceChild inside the ChildNodes loop
            // would change the list being enumerated.
            List<XmlNode> tar_triggers = new List<XmlNode>();

            foreach (XmlNode child in triggers.ChildNodes)
            {
                if (!triggerTypes.Contains(child.Name.ToLower(new CultureInfo("en-US"))))
                {
                    tar_triggers.Add(child);
                }
            }

            // Example: <FooTrigger id="x"><Enabled>true</Enabled></FooTrigger> becomes
            // <CustomTrigger> holding <CustomTrigger_Name>FooTrigger</CustomTrigger_Name>,
            // <CustomTrigger_Attribute_id>x</CustomTrigger_Attribute_id> and a copy of <Enabled>.
            foreach (XmlNode target in tar_triggers)
            {
                XmlElement parent = target.OwnerDocument.CreateElement("CustomTrigger");

                // CustomTriggerに_Nameをつけて要素名を保存
                XmlElement custom_name = parent.OwnerDocument.CreateElement($"CustomTrigger_Name");
                custom_name.InnerText = target.Name;
                parent.AppendChild(custom_name);

                //CustomTriggerに属性情報を追加する
                foreach (XmlAttribute attr in target.Attributes)
                {
                    string key = $"CustomTrigger_Attribute_{attr.Name}";
                    string value = attr.Value;

                    XmlElement attribute = parent.OwnerDocument.CreateElement(key);
                    attribute.InnerText = value;

                    parent.AppendChild(attribute);
                }

                // 子ノードを再帰的に追加する
                foreach (XmlNode child in target.ChildNodes)
                {
                    parent.AppendChild(child.CloneNode(true));
                }

                // Triggersの子ノードを置き換え
                triggers.ReplaceChild(parent, target);
            }
        }

        private static void ImportEventTriggerSubscriptionXml(XmlNode root)
        {
            // EventTrigger is in the known list, so these elements keep their names through the
            // earlier conversion and are found here.
            XmlNodeList list = root.SelectNodes("EventTrigger");

            if (list == null || list.Count == 0)
            {
                return;
            }

            foreach (XmlNode n in list)
            {
                XmlNode subscription = n.SelectSingleNode("Subscription");

                if (subscription != null)
                {
                    ImportEventLogBasicSettingXml(n, subscription.InnerText);
                }
            }
        }

        /// <summary>
        /// The subscription text is parsed as a separate XML document; malformed text throws
        /// XmlException, which GetCustomTaskXml rewraps with the task name.
        /// </summary>
        private static void ImportEventLogBasicSettingXml(XmlNode node, string subscription)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(subscription);

            // QueryType starts as "custom" and switches to "basic" only when every check below
            // passes; each early return leaves the custom marker and adds no Basic elements.
            XmlElement query_type = node.OwnerDocument.CreateElement("QueryType");
            query_type.InnerText = "custom";
            node.AppendChild(query_type);

            string path = null;
            string source = null;
            string event_id = null;

            XmlNodeList query_list = doc.SelectNodes("/QueryList/Query");

            // Only one Query holding one Select that carries a Path attribute can be expressed in
            // basic form.
            if (query_list == null || query_list.Count != 1)
            {
                return;
            }

            XmlNode query = query_list.Item(0);

            XmlNodeList nodes = query.SelectNodes("Select");

            if (nodes == null || nodes.Count != 1)
            {
                return;
            }

            XmlNode select = nodes.Item(0);

            XmlAttribute path_attr = select.Attributes["Path"];

            if (path_attr == null)
            {
                return;
            }

            path = path_attr.Value;

            string query_contents = select.InnerText.Trim();

            // A bare "*" query skips all condition parsing, so source and event ID stay null.
            if (query_contents != "*")
            {
                // Trace: "*[System[Provider[@Name='App'] and EventID=1000]]" gives
                // "System[Provider[@Name='App'] and EventID=1000]", then the second regex gives
                // "Provider[@Name='App'] and EventID=1000".
                MatchCollection mc = Regex.Matches(query_contents, @"^\*\[(.+)\]$", RegexOptions.IgnoreCase);

                if (mc == null || mc.Count != 1)
                {
                    return;
                }

                string condition_contents = mc[0].Groups[1].Value;
                MatchCollection mc_system = Regex.Matches(condition_contents, @"System\[(.+)\]", RegexOptions.IgnoreCase);

                if (mc_system == null || mc_system.Count != 1)
                {
                    return;
                }

                string system_conditions = mc_system[0].Groups[1].Value;
                string[] and_delimiter = new string[] { " and " };
                string[] or_delimiter = new string[] { " or " };
                string[] and_strings = system_conditions.Trim().Split(and_delimiter, StringSplitOptions.None);

                // At most two AND terms are accepted, one for the provider and one for the event
                // ID; any OR inside a term makes the query custom.
                if (and_strings.Length > 2)
                {
                    return;
                }

                foreach (string and in and_strings)
                {
                    string[] or_strings = and.Trim().Split(or_delimiter, StringSplitOptions.None);

                    if (or_strings.Length > 1)
                    {
                        return;
                    }

                    string condition = or_strings[0].Trim();

                    // The group captures up to the last quote, so the trace above yields source
                    // "App".
                    MatchCollection mc_provider_name = Regex.Matches(condition, @"Provider\[@Name='(.+)?'", RegexOptions.IgnoreCase);

                    if (mc_provider_name != null && mc_provider_name.Count == 1)
                    {
                        // A second provider term or a second event ID term rejects the query.
                        if (!string.IsNullOrEmpty(source))
                        {
                            return;
                        }

                        source = mc_provider_name[0].Groups[1].Value;
                    }
                    else
                    {
                        MatchCollection mc_event_id = Regex.Matches(condition, @"EventID=([0-9]+)");

                        if (mc_event_id != null && mc_event_id.Count == 1)
                        {
                            if (!string.IsNullOrEmpty(event_id))
                            {
                                return;
                            }

                            event_id = mc_event_id[0].Groups[1].Value;

                            int num;

                            // A digit string too long for int, such as 99999999999, fails parsing
                            // and leaves the query custom.
                            if (!int.TryParse(event_id, out num))
                            {
                                return;
                            }
                        }
                        else
                        {
                            // Any term that is neither a provider nor an event ID, such as a Level
                            // filter, rejects the query.
                            return;
                        }
                    }
                }
            }

            // On success all three Basic elements are appended even when source or event ID is
            // still null.
            node.SelectSingleNode("QueryType").InnerText = "basic";

            XmlElement basic_path = node.OwnerDocument.CreateElement("BasicEventLog");
            basic_path.InnerText = path;
            node.AppendChild(basic_path);

            XmlElement basic_source = node.OwnerDocument.CreateElement("BasicSource");
            basic_source.InnerText = source;
            node.AppendChild(basic_source);

            XmlElement basic_event_id = node.OwnerDocument.CreateElement("BasicEventId");
            basic_event_id.InnerText = event_id;
            node.AppendChild(basic_event_id);
        }

        private static void ImportTriggerOrder(XmlNode triggers)
        {
            XmlNodeList list = triggers.ChildNodes;

            if (list == null || list.Count == 0)
            {
                return;
            }

            List<XmlNode> list_nodes = new List<XmlNode>();

            foreach (XmlNode n in list)
            {
                list_nodes.Add(n);
            }

            // Numbering runs separately for each element name, in document order: TimeTrigger,
            // LogonTrigger, TimeTrigger receive 1, 1 and 2.
            foreach (string name in list_nodes.Select(o => o.LocalName).Distinct())
            {
                int order = 0;

                foreach (XmlNode node in list_nodes.Where(o => o.LocalName == name))
                {
                    order++;

                    XmlElement elm_order = node.OwnerDocument.CreateElement("Order");
                    elm_order.InnerText = order.ToString();
                    node.AppendChild(elm_order);
                }
            }
        }

        private static void ImportActionOrder(XmlNode actions)
        {
            XmlNodeList list = actions.ChildNodes;

            if (list == null || list.Count == 0)
            {
                return;
            }

            // アクションの呼び出し順が基準の「上から」「下から」は同じルールでタスクが作られているので、
            // とりあえず上から順に番号をつけておく.
            int order = 0;

            // Unlike triggers, actions share one counter across all types: Exec, SendEmail, Exec
            // receive 1, 2 and 3.
            foreach (XmlNode node in list)
            {
                order++;

                XmlElement elm_order = node.OwnerDocument.CreateElement("Order");
                elm_order.InnerText = order.ToString();
                node.AppendChild(elm_order);
            }
        }

        #endregion XML Extention

    }


}

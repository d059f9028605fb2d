/*
 * Builds the list of available template configurations from an XML file, preferring a copy in the
 * given folder and otherwise reading an embedded assembly resource whose name contains the same
 * file name. Each child of the root Configs element becomes one element if it has non-empty name
 * and id attributes. Other attributes fill optional properties, and Support children become
 * SupportedTypes entries. The constructor defaults matter to the parser: two flags start true and
 * the list starts empty, ready for appending.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Alnotor.ZalvaVik.Desktop
{
    public class OneCConfigurationElement
    {
        /// <summary>
        /// Used both as the file name looked up in the folder and as a substring matched against
        /// embedded resource names.
        /// </summary>
        const string configName = "1CConfigs.xml";

        /// <summary>
        /// An initialized SupportTypes list lets parsing add Support entries without a null check;
        /// BatchSupport and NeedCallOneCWizard default to true when their attributes are absent.
        /// </summary>
        public OneCConfigurationElement()
        {
            SupportTypes = new List<SupportedTypes>();
            BatchSupport = true;
            NeedCallOneCWizard = true;
        }
        /// <summary>
        /// ID конфигурации
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// Наименование шаблона
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Наименование конфигурации 1С
        /// </summary>
        public string OneCConfigName { get; set; }
        /// <summary>
        /// Наименование версии конфигурации 1С
        /// </summary>
        public string OneCConfigVersion { get; set; }
        /// <summary>
        /// Основной файл шаблона
        /// </summary>
        public string MainFilePath { get; set; }
        /// <summary>
        /// Наименование шаблона для вывода в списке
        /// </summary>
        public string GroupName { get; set; }
        /// <summary>
        /// Доп описание группы в списке
        /// </summary>
        public string GroupDescr { get; set; }
        /// <summary>
        /// файл настроек для шаблона
        /// </summary>
        public string SettingsFile { get; set; }
        /// <summary>
        /// Поддерживаемые типы документов для шаблона
        /// </summary>
        public List<SupportedTypes> SupportTypes { get; set; }
        /// <summary>
        /// Признак поддержки online-загрузки
        /// </summary>
        public bool OnlineSupport { get; set; }
        public bool BatchSupport { get; set; }

        public bool NeedCallOneCWizard { get; set; }

        public static List<OneCConfigurationElement> GetAvaliableList(string folder)
        {
            List<OneCConfigurationElement> result = new List<OneCConfigurationElement>();
            // Takes the first resource name containing the file name, so a prefixed resource name
            // such as a namespace-qualified one still matches.
            string resourcename = typeof(OneCConfigurationElement).Assembly.GetManifestResourceNames().FirstOrDefault(x => x.Contains(configName));

            string filetocheck = System.IO.Path.Combine(folder, configName);

            // A file in the folder takes priority over the embedded copy and replaces it entirely;
            // the two are not merged.
            using (Stream ms = System.IO.File.Exists(filetocheck) ? System.IO.File.Open(filetocheck, FileMode.Open, FileAccess.Read) : typeof(OneCConfigurationElement).Assembly.GetManifestResourceStream(resourcename))
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external resources referenced by the document, such as DTDs,
                // are not fetched.
                doc.XmlResolver = null;
                doc.Load(ms);

                // The indexer returns the first child element named Configs.
                var configs = doc["Configs"];
                foreach (XmlNode node in configs.ChildNodes)
                {
                    // Comment nodes are skipped because they hold no attributes to read.
                    if (node.NodeType == XmlNodeType.Comment)
                        continue;

                    OneCConfigurationElement template = new OneCConfigurationElement();
                    var attr = node.Attributes["name"];
                    // Name and id are both required; an entry missing either, or with an empty
                    // value, is dropped without notice.
                    if (attr == null || String.IsNullOrEmpty(attr.Value))
                        continue;
                    template.Name = attr.Value;

                    attr = node.Attributes["id"];
                    if (attr == null || String.IsNullOrEmpty(attr.Value))
                        continue;
                    template.ID = attr.Value;

                    attr = node.Attributes["MainFilePath"];
                    if (attr != null && !String.IsNullOrEmpty(attr.Value))
                        template.MainFilePath = attr.Value;

                    attr = node.Attributes["groupname"];
                    if (attr != null && !String.IsNullOrEmpty(attr.Value))
                        template.GroupName = attr.Value;

                    attr = node.Attributes["groupdescr"];
                    if (attr != null && !String.IsNullOrEmpty(attr.Value))
                        template.GroupDescr = attr.Value;

                    attr = node.Attributes["OneCConfigName"];
                    if (attr != null && !String.IsNullOrEmpty(attr.Value))
                        template.OneCConfigName = attr.Value;

                    attr = node.Attributes["OneCConfigVersion"];
                    if (attr != null && !String.IsNullOrEmpty(attr.Value))
                        template.OneCConfigVersion = attr.Value;

                    attr = node.Attributes["SettingsFile"];
                    if (attr != null && !String.IsNullOrEmpty(attr.Value))
                        template.SettingsFile = attr.Value;

                    // Only the text "true" in any letter case enables online support, so "TRUE"
                    // gives true but "yes" or "1" gives false.
                    attr = node.Attributes["OnlineSupport"];
                    if (attr != null && !String.IsNullOrEmpty(attr.Value))
                        template.OnlineSupport = String.Compare(attr.Value, "true", StringComparison.InvariantCultureIgnoreCase) == 0;
                    else template.OnlineSupport = false;


                    // The reverse rule from OnlineSupport: any value except "false" in any case
                    // counts as true, so "no" still enables batch support.
                    attr = node.Attributes["BatchSupport"];
                    if (attr != null && !String.IsNullOrEmpty(attr.Value))
                        template.BatchSupport = String.Compare(attr.Value, "false", StringComparison.InvariantCultureIgnoreCase) != 0;
                    else template.BatchSupport = true;

                    // No else branch is needed because the constructor has already set this to
                    // true.
                    attr = node.Attributes["NeedCallOneCWizard"];
                    if (attr != null && !String.IsNullOrEmpty(attr.Value))
                        template.NeedCallOneCWizard = String.Compare(attr.Value, "false", StringComparison.InvariantCultureIgnoreCase) != 0;

                    // Only children named Support are read; TemplateName is optional, and the type
                    // name comes from the element's inner text.
                    foreach (XmlNode itype in node.ChildNodes)
                    {
                        if (itype != null && itype.Name == "Support")
                        {
                            SupportedTypes type = new SupportedTypes();
                            attr = itype.Attributes["TemplateName"];
                            if (attr != null && !String.IsNullOrEmpty(attr.Value))
                                type.TemplateName = attr.Value;
                            type.Name = itype.InnerText;

                            template.SupportTypes.Add(type);
                        }
                    }

                    result.Add(template);

                }

            }

            // The list keeps file order and is empty when no entry has both name and id.
            return result;
        }

    }
}

/*
 * Builds an AutoNavigationTree from an XML selection map by recursive descent. Load checks the
 * top-level selection-map node and reads it as the root. ReadSelectionNode reads a node's
 * attributes and children, and ReadSelectionList sends each selection child back through
 * ReadSelectionNode, so the two methods alternate down the tree. Any unexpected element, missing
 * required attribute or empty list throws, so no partial tree is returned.
 */
using System;
using System.Xml;

namespace BradaVio.ScannerApp.Navigation
{
    class AutoNavTreeLoader
    {

        public static AutoNavigationTree LoadAutoNavigationTree(string xmlFilePath)
        {
            return new AutoNavTreeLoader().Load(xmlFilePath);
        }

        public AutoNavigationTree Load(string xmlFilePath)
        {
            AutoNavigationTree tree = new AutoNavigationTree();

            XmlDocument doc = new XmlDocument();
            // With no resolver the parser does not fetch external DTDs or entities referenced by
            // the file.
            doc.XmlResolver = null;
            doc.Load(xmlFilePath);
            // Takes the second top-level node, so the file must start with one other node, such as
            // the XML declaration, before the selection-map element.
            XmlNode root =
                doc.ChildNodes[1];

            if (root.Name != "selection-map")
                throw new ApplicationException("Invalid XML File - Initial node is not selection-map.");

            // The root is read like any selection, but because its name is selection-map it does
            // not need a value attribute.
            tree.RootSelectionNode = ReadSelectionNode(root);

            return tree;
        } 

        private SelectionList ReadSelectionList(XmlNode xmlNode)
        {
            SelectionList newList = new SelectionList();
            // The type attribute is required only for elements named selection-list, which is the
            // only name this method is called with.
            if (xmlNode.Attributes != null && xmlNode.Attributes["type"] != null)
                newList.Type = xmlNode.Attributes["type"].Value;
            else if (xmlNode.Name == "selection-list")
                throw new ApplicationException("Invalid attribute on selection-list node");

            // Only selection elements and comments are accepted as children; any other node, text
            // included, stops the load.
            foreach (XmlNode xml in xmlNode.ChildNodes)
            {
                if(xml.Name == "selection")
                {
                    newList.ChildNodes.Add(ReadSelectionNode(xml));
                }
                else if(xml.NodeType != XmlNodeType.Comment)
                {
                    throw new ApplicationException("Unexpected node");
                }
            }
            
            // A list holding only comments is rejected too, so every selection-list in a loaded
            // tree has at least one selection.
            if (newList.ChildNodes.Count == 0)
                throw new ApplicationException("No selection child nodes found.");

            return newList;
        }

        public SelectionNode ReadSelectionNode(XmlNode xmlNode)
        {
            SelectionNode node = new SelectionNode();
            if(xmlNode.Attributes != null && xmlNode.Attributes["value"] != null)
            {
                node.NodeName = xmlNode.Attributes["value"].Value;
            }
            else if(xmlNode.Name == "selection")
                throw new XmlException("Invalid attribute on selection node");

            if (xmlNode.Attributes["id"] != null)
            {
                node.NodeId = xmlNode.Attributes["id"].Value;
            }
            
            AutoNavDataItem newAutoNavDataItem;
            foreach (XmlNode xml in xmlNode.ChildNodes)
            {
                // Comments are skipped; each accepted case ends in continue, which moves to the
                // next child, while default breaks out to the throw after the switch.
                if (xml.NodeType != XmlNodeType.Comment)
                {
                    switch (xml.Name)
                    {
                        case "db-list":
                            continue;
                        case "data-file":
                            // A second data-file under the same selection is an error rather than
                            // replacing the first.
                            if (node.DataFile != null)
                            {
                                throw new XmlException("Two data-file nodes found.");
                            }
                            node.DataFile = xml.InnerText;
                            continue;
                        case "auto-nav":
                            if (xml.Attributes["type"] == null)
                                throw new XmlException("No type attribute on auto-nav node");

                            newAutoNavDataItem = node.AutoNavData.AddAutoNavItem(xml.Attributes["type"].Value, xml.InnerText);
                            // The presence of go-to-tree-view turns the switch on, and its value
                            // becomes the info text.
                            if (xml.Attributes["go-to-tree-view"] != null)
                            {
                                newAutoNavDataItem.SwitchToTreeOnSelect = true;
                                newAutoNavDataItem.SwitchToTreeInfoText = xml.Attributes["go-to-tree-view"].Value;
                            }

                            if (xml.Attributes["response-number"] == null) continue;

                            // XmlConvert.ToInt32 throws on text that is not a valid 32-bit
                            // integer, which stops the load.
                            newAutoNavDataItem.ResponseNumber =XmlConvert.ToInt32(xml.Attributes["response-number"].Value);
                            
                            continue;
                        case "selection-list":                            
                            node.SelectionList = ReadSelectionList(xml);
                            continue;
                        default:
                            break;
                    }

                    throw new XmlException("Unexpected node");
                }
            }

            return node;
        }
    }
}

// Stand-in for Mono's Mono.Xml.SecurityParser: reads XML text into a System.Security.SecurityElement tree.
using System.Security;
using System.Xml;

namespace Mono.Xml
{
    public class SecurityParser
    {
        SecurityElement root;

        // Attribute values and text are stored escaped, as SecurityElement keeps them.
        public void LoadXml(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            root = Build(doc.DocumentElement);
        }

        public SecurityElement ToXml()
        {
            return root;
        }

        static SecurityElement Build(XmlElement node)
        {
            var element = new SecurityElement(node.Name);
            foreach (XmlAttribute attr in node.Attributes)
                element.AddAttribute(attr.Name, SecurityElement.Escape(attr.Value));
            string text = null;
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child is XmlElement)
                    element.AddChild(Build((XmlElement)child));
                else if (child is XmlText || child is XmlCDataSection)
                    text += child.Value;
            }
            if (!string.IsNullOrEmpty(text)) element.Text = SecurityElement.Escape(text);
            return element;
        }
    }
}

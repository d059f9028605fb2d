// Stand-in for Mono.Android's XML DOM bindings (Org.W3c.Dom, Javax.Xml.Parsers, Javax.Xml.Transform): the parser, the
// DOM nodes and the transformer that writes a document back to a file, handed on to System.Xml.
using System.Xml;
using Android.Runtime;

namespace Org.W3c.Dom
{
    public interface INode : IJavaObject
    {
        string TextContent { get; }
        INode AppendChild(INode newChild);
    }

    public interface IElement : INode
    {
        string GetAttribute(string name);
        void SetAttribute(string name, string value);
    }

    public interface INodeList : IJavaObject
    {
        int Length { get; }
        INode Item(int index);
    }

    public interface IDocument : INode
    {
        IElement DocumentElement { get; }
        bool XmlStandalone { get; set; }
        IElement CreateElement(string tagName);
        INodeList GetElementsByTagName(string tagname);
    }

    /// <summary>A System.Xml node as a DOM node (element or document).</summary>
    internal class DomNode : Java.Lang.Object, IElement, IDocument, INodeList
    {
        internal readonly XmlNode Node;
        readonly XmlNodeList list;

        internal DomNode(XmlNode node) { Node = node; }
        internal DomNode(XmlNodeList list) { this.list = list; }

        public string TextContent => Node.InnerText;
        public INode AppendChild(INode newChild) => new DomNode(Node.AppendChild(((DomNode)newChild).Node));
        public string GetAttribute(string name) => ((XmlElement)Node).GetAttribute(name);
        public void SetAttribute(string name, string value) => ((XmlElement)Node).SetAttribute(name, value);
        public int Length => list.Count;
        public INode Item(int index) => index < list.Count ? new DomNode(list[index]) : null;
        public IElement DocumentElement => new DomNode(((XmlDocument)Node).DocumentElement);
        public bool XmlStandalone { get; set; }
        public IElement CreateElement(string tagName) => new DomNode(((XmlDocument)Node).CreateElement(tagName));
        public INodeList GetElementsByTagName(string tagname) => new DomNode(((XmlDocument)Node).GetElementsByTagName(tagname));
    }
}

namespace Javax.Xml.Parsers
{
    public class DocumentBuilderFactory : Java.Lang.Object
    {
        public static DocumentBuilderFactory NewInstance() => new DocumentBuilderFactory();
        public bool NamespaceAware { get; set; }
        public bool ExpandEntityReferences { get; set; }
        public DocumentBuilder NewDocumentBuilder() => new DocumentBuilder();
    }

    public class DocumentBuilder : Java.Lang.Object
    {
        public Org.W3c.Dom.IDocument Parse(Java.IO.File f)
        {
            var document = new XmlDocument();
            document.Load(f.Path);
            return new Org.W3c.Dom.DomNode(document);
        }
    }
}

namespace Javax.Xml.Transform
{
    public interface ISource : IJavaObject { }

    public interface IResult : IJavaObject { }

    public static class OutputKeys
    {
        public const string Encoding = "encoding";
        public const string Method = "method";
        public const string Standalone = "standalone";
    }

    public class TransformerFactory : Java.Lang.Object
    {
        public static TransformerFactory NewInstance() => new TransformerFactory();
        public Transformer NewTransformer() => new Transformer();
    }

    /// <summary>Writes the source's document to the result's file as XML (the output properties are UTF-8, standalone).</summary>
    public class Transformer : Java.Lang.Object
    {
        public void SetOutputProperty(string name, string value) { }

        public void Transform(ISource xmlSource, IResult outputTarget)
        {
            var node = ((Org.W3c.Dom.DomNode)((Dom.DOMSource)xmlSource).Node).Node;
            (node as XmlDocument ?? node.OwnerDocument).Save(((Stream.StreamResult)outputTarget).File.Path);
        }
    }
}

namespace Javax.Xml.Transform.Dom
{
    public class DOMSource : Java.Lang.Object, ISource
    {
        public DOMSource(Org.W3c.Dom.INode n) { Node = n; }
        public Org.W3c.Dom.INode Node { get; }
    }
}

namespace Javax.Xml.Transform.Stream
{
    public class StreamResult : Java.Lang.Object, IResult
    {
        public StreamResult(Java.IO.File f) { File = f; }
        public Java.IO.File File { get; }
    }
}

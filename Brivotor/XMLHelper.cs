 using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

/// <summary>
/// Converts between serializable objects and read-only XPath navigators by passing the XML through
/// an in-memory string in both directions.
/// </summary>
public static class XMLHelper
{
    /// <summary>
    /// Convert an Xml Node to a T object.
    /// </summary>
    public static T XMLDomToObject<T>(XPathNavigator XmlData)
    {
        // A new XmlSerializer is built for T on every call; use the overload that takes a
        // serializer to reuse one across many conversions.
        XmlSerializer serializer = new XmlSerializer(typeof(T));

        return XMLDomToObject<T>(XmlData, serializer);
    }

    /// <summary>
    /// Convert an Xml Node to a T object.
    /// </summary>
    public static T XMLDomToObject<T>(XPathNavigator XmlData, XmlSerializer serializer)
    {
        try
        {
            // OuterXml turns the navigator's current node and its subtree back into text, so the
            // node it points to becomes the root element the serializer expects for T.
            using (StringReader InputReader = new StringReader(XmlData.OuterXml))
            {
                return (T)serializer.Deserialize(InputReader);
            }
        }
        catch (InvalidOperationException InvalidOpEx)
        {
            // XmlSerializer wraps parse and conversion errors in InvalidOperationException, so the
            // inner exception is thrown instead to show callers the underlying cause.
            if (InvalidOpEx.InnerException != null)
            {
                throw InvalidOpEx.InnerException;
            }

            throw InvalidOpEx;
        }
    }

    /// <summary>
    /// Convert from an object to an XPathNavigator
    /// </summary>
    public static XPathNavigator ObjectToXMLDom<T>(T serializableObject)
    {
        // With no namespaces given, the serializer writes its default namespace declarations on
        // the root element.
        return ObjectToXMLDom<T>(serializableObject, null, new XmlSerializer(typeof(T)));
    }

    /// <summary>
    /// Convert from an object to an XPathNavigator
    /// </summary>
    public static XPathNavigator ObjectToXMLDom<T>(T serializableObject,
                                                   XmlSerializerNamespaces namespaces)
    {
        return ObjectToXMLDom<T>(serializableObject, namespaces, new XmlSerializer(typeof(T)));
    }

    /// <summary>
    /// Convert from an object to an XPathNavigator
    /// </summary>
    public static XPathNavigator ObjectToXMLDom<T>(T serializableObject,
                                                   XmlSerializer serializer)
    {
        return ObjectToXMLDom<T>(serializableObject, null, serializer);
    }

    /// <summary>
    /// Convert from an object to an XPathNavigator
    /// </summary>
    public static XPathNavigator ObjectToXMLDom<T>(T serializableObject, 
                                                   XmlSerializerNamespaces namespaces,
                                                   XmlSerializer serializer)
    {
        // The object is first written as XML text, then read back into an XPathDocument.
        using (StringWriter OutputWriter = new StringWriter())
        {
            // A null namespaces argument selects the overload without namespaces, so the
            // serializer's default declarations are used.
            if (namespaces == null)
            {
                serializer.Serialize(OutputWriter, serializableObject);
            }
            else
            { 
                serializer.Serialize(OutputWriter, serializableObject, namespaces);
            }

            using (StringReader InputReader = new StringReader(OutputWriter.ToString()))
            {
                // XPathDocument reads all of the input here, so the navigator it returns stays
                // usable after the reader and writer are disposed; it is read-only.
                XPathDocument xmlDoc = new XPathDocument(InputReader);

                return xmlDoc.CreateNavigator();
            }
        }
    }
}

/*
 * Tests the attribute-driven XML mapping. A shared parser learns the Device and Parameter type
 * tree once, and each element class points back to that parser. The tests then parse strings into
 * objects and serialize them back, and they check that disallowed content and bad attributes
 * throw.
 */
using System.Linq;
using System.Xml.Linq;
using WPF.MVVM.Componets.XmlSerialization;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 090 (WPF.MVVM.Componets.XmlSerialization): the attribute-driven XML object tree. Element
    /// classes name their tag and allowed children; the parser builds the type tree and turns a
    /// document into objects and back.
    /// </summary>
    public class XmlSerializationTests
    {
        public enum Mode { Auto, Manual }

        /// <summary>
        /// Shared by every test element; Parse is a static member, so calling it runs the static
        /// constructor first, and the tree is built before any document is read.
        /// </summary>
        internal static readonly XmlElementParser Parser = new XmlElementParser();

        static XmlSerializationTests()
        {
            // Only the root type is registered, but the tests expect Parameter children, named
            // through XmlSubElement, to be recognised from it.
            Parser.ParseType(typeof(TestDevice));
        }

        public abstract class TestElement : XmlElementObject
        {
            /// <summary>
            /// Every element returns the shared parser, so its children are parsed and serialized
            /// against the same tree.
            /// </summary>
            public override IXmlElementParser XmlParser => Parser;
        }

        [XmlRootElement("Device")]
        [XmlSubElement(typeof(TestParameter))]
        public class TestDevice : TestElement
        {
            /// <summary>
            /// The trailing true marks the attribute as required; the "&lt;Device /&gt;" case below
            /// expects a throw when tag is absent.
            /// </summary>
            [XmlStringAttribute("tag", "", true)]
            public string Tag { get; set; }
        }

        [XmlElement("Parameter")]
        public class TestParameter : TestElement
        {
            [XmlStringAttribute("name", "", true)]
            public string Name { get; set; }

            /// <summary>
            /// 1.5 is the value the zero parameter gets when it has no value attribute.
            /// </summary>
            [XmlDoubleAttribute("value", 1.5)]
            public double Value { get; set; }

            [XmlBooleanAttribute("writable")]
            public bool Writable { get; set; }

            [XmlEnumAttribute("mode", typeof(Mode), Mode.Auto)]
            public Mode Mode { get; set; }
        }

        private static TestDevice Parse(string xml)
        {
            var device = new TestDevice();
            // Parse fills this instance in place, which is why the root object is created before
            // the call.
            device.Parse(XElement.Parse(xml));
            return device;
        }

        [Fact]
        public void ParsesADocumentIntoObjectsAndSerializesItBack()
        {
            const string xml =
                "<Device tag=\"FT-101\">" +
                "<!-- span -->" +
                "<Parameter name=\"span\" value=\"250.5\" writable=\"true\" mode=\"manual\" />" +
                "<Parameter name=\"zero\"><![CDATA[a<b]]></Parameter>" +
                "</Device>";

            TestDevice device = Parse(xml);

            Assert.Equal("FT-101", device.Tag);
            Assert.Equal(3, device.Nodes.Count);          // comment + two elements, document order
            // Elements holds only the two Parameter children, so index 0 is span and index 1 is
            // zero.
            Assert.Equal(2, device.Elements.Count);
            var span = (TestParameter)device.Elements[0];
            Assert.Same(device, span.Parent);
            Assert.Equal(250.5, span.Value);
            Assert.True(span.Writable);
            Assert.Equal(Mode.Manual, span.Mode);          // enum names match case-insensitively
            var zero = (TestParameter)device.Elements[1];
            Assert.Equal(1.5, zero.Value);                 // missing optional attribute: default
            Assert.Equal("a<b", ((XmlCDataObject)zero.Nodes.Single()).XmlValue);

            var written = (XElement)device.Serialize();
            // Round trip: the output is parsed again and re-serialized, and the result must be
            // deep-equal to the first output, including the comment and CDATA nodes.
            Assert.True(XNode.DeepEquals(written, ((XElement)Parse(written.ToString()).Serialize())));
            Assert.Equal("manual", written.Elements("Parameter").First().Attribute("mode").Value, ignoreCase: true);
            Assert.Equal(" span ", ((XComment)written.FirstNode).Value);
            Assert.Equal("a<b", ((XCData)written.Elements("Parameter").Last().FirstNode).Value);
        }

        [Fact]
        public void AnUnsetStringAttributeIsLeftOutWhenSerializing()
        {
            // A new device has no Tag, and serializing it does not throw even though the attribute
            // is marked required.
            var written = (XElement)new TestDevice().Serialize();

            Assert.Equal("Device", written.Name.LocalName);
            Assert.Null(written.Attribute("tag"));
        }

        [Theory]
        [InlineData("<Device tag=\"x\">loose text</Device>")]                 // only CDATA may carry text
        [InlineData("<Device tag=\"x\"><Unknown /></Device>")]                // tag not allowed here
        public void RejectsContentTheTreeDoesNotAllow(string xml)
        {
            Assert.Throws<XmlSerializationException>(() => Parse(xml));
        }

        [Theory]
        [InlineData("<Device />")]                                                     // required attribute missing
        [InlineData("<Device tag=\"x\"><Parameter name=\"a\" value=\"abc\" /></Device>")] // not a number
        [InlineData("<Device tag=\"x\"><Parameter name=\"a\" mode=\"fast\" /></Device>")] // not a Mode
        public void RejectsMissingOrMalformedAttributes(string xml)
        {
            var ex = Assert.ThrowsAny<System.Exception>(() => Parse(xml));
            // Only the word "property" in the message is checked, not the exception type.
            Assert.Contains("property", ex.Message);
        }
    }
}

using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;
namespace QuadeTro.Tests {
public class Scratch {
  readonly ITestOutputHelper o; public Scratch(ITestOutputHelper o){this.o=o;}
  [Fact] public void Explore() {
    var ms = new MethodSet();
    ms.DeleteMethods = new DeleteMethods { MethodName = new System.Collections.Generic.List<string>{"a","b"} };
    ms.PreMethods.Add(new PreMethod("p") { creator = "c", description = "d", TargetBlockTemperature = 40, TargetLidTemp = 110 });
    var m = new Method("m") { creator = "c", description="d", Variant = 960000 };
    m.Steps.Add(new Step { Number = 1 });
    m.PidSet.PIDs.Add(new PIDSet.PID { number = 1 });
    ms.Methods.Add(m);
    var sb = new StringBuilder();
    var w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true });
    var ns = new XmlSerializerNamespaces(); ns.Add("", "");
    new XmlSerializer(typeof(MethodSet)).Serialize(w, ms, ns);
    o.WriteLine(sb.ToString());
    ms.DeleteAllMethods = true;
    sb.Clear(); w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true });
    new XmlSerializer(typeof(MethodSet)).Serialize(w, ms, ns);
    o.WriteLine(sb.ToString().Substring(0, 200));
  }
}}

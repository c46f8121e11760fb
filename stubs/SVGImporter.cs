// Stand-in declarations for the SVG importer's types that src/SVGImporter/SVGImporterTypes.cs names: nothing calls a member.
namespace SVGImporter
{
  public class SVGLayer { }

  public class SVGAsset { }

  public interface ISVGModify { }

  public class SVGPath { }
}

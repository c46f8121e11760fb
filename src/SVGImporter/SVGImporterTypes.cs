using System;
using System.Collections.Generic;

namespace SVGImporter
{
  public interface ISVGRenderer
  {
    Action<SVGLayer[], SVGAsset, bool> OnPrepareForRendering { get; set; }

    void UpdateRenderer();

    SVGAsset vectorGraphics { get; }

    int lastFrameChanged { get; }

    void AddModifier(ISVGModify modifier);

    void RemoveModifier(ISVGModify modifier);

    List<ISVGModify> modifiers { get; }
  }

  public interface ISVGShape
  {
    SVGPath[] shape { get; }
  }

  public enum SVGAssetFormat
  {
    Opaque,
    Transparent,
    uGUI,
  }

  public enum SVGError
  {
    None,
    Syntax,
    CorruptedFile,
    ClipPath,
    Symbol,
    Image,
    Mask,
    Unknown,
  }

  public enum SVGMeshCompression
  {
    Off,
    Low,
    Medium,
    High,
  }

  public enum SVGShapeType
  {
    NONE,
    FILL,
    STROKE,
    ANTIALIASING,
  }

  public enum SVGUseGradients
  {
    Always,
    Auto,
    Never,
  }
}

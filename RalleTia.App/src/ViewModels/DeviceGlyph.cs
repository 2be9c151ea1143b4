/*
 * Holds a glyph string and a shape, which defaults to Glyph when omitted.
 */
namespace RalleTia.App.ViewModels;

/// <summary>
/// Two instances are equal when both their Glyph and Shape match.
/// </summary>
public sealed record DeviceGlyph(string Glyph, DeviceShape Shape = DeviceShape.Glyph);

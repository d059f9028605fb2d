namespace Alnotor.Warehouse.Design
{
  /// <summary>
  /// Класс, представляющий редактор для тега &lt;cameraType>
  /// </summary>
  class CameraTypeEditor : EnumTypeEditor
  {
    /// <summary>
    /// Lists the values of the CameraType enumeration through the shared enum editor.
    /// </summary>
    public CameraTypeEditor()
      : base(typeof(CameraType))
    { }
  }

  /// <summary>
  /// Converts CameraType values to and from their string names in the property grid.
  /// </summary>
  internal class CameraTypeConverter : Alnotor.Warehouse.Design.StringEnumConverter
  {
    public CameraTypeConverter()
      : base(typeof(CameraType))
    { }
  }
}

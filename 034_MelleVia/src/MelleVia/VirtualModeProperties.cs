using System;
using System.Runtime.InteropServices;

namespace MelleVia
{
  /// <summary>
  /// Represent the properties of the virtual mode work.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  [Guid("D0DDD204-2649-4f05-958B-2771E4D869B8")]
  public class VirtualModeProperties : MarshalByRefObject, IVirtualModeProperties
  {
    /// <summary>
    /// Both bounds start at 1, so the joined range is valid before either setter runs.
    /// </summary>
    int joinedTagsMin = 1, joinedTagsMax = 1;
    /// <summary>
    /// Created once with the object. CustomTags always returns this same instance.
    /// </summary>
    RfidTagCollection customTags = new RfidTagCollection();
    /// <summary>
    /// The class constructor.
    /// </summary>
    public VirtualModeProperties()
      : base()
    {
      // The default read range is 6 to 9 tags. These setters do not check that the minimum stays
      // at or below the maximum.
      this.TagsToReadMin = 6;
      this.TagsToReadMax = 9;
    }
    /// <summary>
    /// Indicates that this mode is enabled.
    /// </summary>
    public bool Enabled { get; set; }

    /// <summary>
    /// The minimum tags number will be read per read iteration. 
    /// </summary>
    /// <seealso cref="VirtualModeProperties.TagsToReadMax"/>
    public int TagsToReadMin { get; set; }
    /// <summary>
    /// The maximum tags number will be read per read iteration.
    /// </summary>
    /// <seealso cref="VirtualModeProperties.TagsToReadMin"/>
    public int TagsToReadMax { get; set; }
    /// <summary>
    /// The number of tags in joined. Minimum value will be read when reading process.
    /// </summary>
    /// <seealso cref="VirtualModeProperties.JoinedTagsMax"/>
    public int JoinedTagsMin
    {
      get { return joinedTagsMin; }
      // Only zero is rejected; any other value, negative ones included, is stored. The minimum is
      // not compared with JoinedTagsMax.
      set { if (value == 0)throw new ArgumentOutOfRangeException(SR.Should_be_above_zero); joinedTagsMin = value; }
    }
    /// <summary>
    /// The number of tags in joined. Maximum value will be read when reading process.
    /// </summary>
    /// <seealso cref="VirtualModeProperties.JoinedTagsMin"/>
    public int JoinedTagsMax
    {
      get { return joinedTagsMax; }
      // Only zero is rejected; any other value, negative ones included, is stored. The maximum is
      // not compared with JoinedTagsMin.
      set { if (value == 0)throw new ArgumentOutOfRangeException(SR.Should_be_above_zero); joinedTagsMax = value; }
    }
    /// <summary>
    /// Tags that will be read when the reader works in virtual mode.
    /// </summary>
    public RfidTagCollection CustomTags
    {
      get
      {
        // Callers edit the stored collection directly, because there is no setter or copy.
        return customTags;
      }
    }
  }
}

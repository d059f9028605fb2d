using System;

namespace MelleVia
{
  /// <summary>
  /// This event is provoked when lookup tags automatic operation is stopped.
  /// </summary>
   public class LookupTagsEndedEventArgs
   {
      /// <summary>
      /// Default constructor.
      /// </summary>
      public LookupTagsEndedEventArgs() { }
      /// <summary>
      /// Full constructor.
      /// </summary>
      /// <param name="reader"> reader which stopped lookup tags automatic operation. </param>
      /// <param name="type"> The type of automatic lookup tags operation ended. </param>
      public LookupTagsEndedEventArgs(RfidReader reader, LookupTagsEndType type)
      {
         // The parameterless constructor leaves Reader null and Type at its default value.
         Type = type;
         Reader = reader;
      }
      /// <summary>
      /// Reader which stopped lookup tags automatic operation.
      /// </summary>
      public RfidReader Reader { get; private set; }
      /// <summary>
      /// The type of automatic lookup tags operation ended.
      /// </summary>
      public LookupTagsEndType Type { get; private set; }
   }
}

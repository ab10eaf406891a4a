namespace calmeno.json {
   /// <summary>
   /// The kind of a parsed value.
   /// </summary>
   public enum JsonType{
      Null,
      Object,
      Array,
      String,
      Integer,
      Float,
      Boolean
   }
}

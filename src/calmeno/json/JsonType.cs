namespace calmeno.json {
   /// <summary>
   /// The kind of value a JsonData holds.
   /// </summary>
   public enum JsonType{
      Null,
      Boolean,
      Integer,
      Float,
      String,
      Array,
      Object,
   }
}

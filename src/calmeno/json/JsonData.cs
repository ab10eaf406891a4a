/*
 * Holds one parsed JSON value as a tagged node. _type selects which scalar field or the element
 * list is meaningful, and each node keeps a window on its source text for RawText. Containers
 * store children in source order as key/value pairs, with null keys for array entries, so arrays
 * and objects share one list and both can be indexed by position. The explicit casts read scalars
 * with a few loose conversions, and ToString walks the tree recursively to produce an indented
 * dump.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace calmeno.json {
   public class JsonData{
      /**
       * オブジェクトを表すデータ
       */

      private JsonInternalString s;
      /// <summary>
      /// Decides which of stringData, intData, floatData, boolData or elems holds the value; the
      /// others keep their defaults.
      /// </summary>
      private JsonType _type;
      /// <summary>
      /// Set only for Array and Object nodes and null for scalars, so Count reports 0 and the
      /// indexers cannot be used on scalars. Duplicate keys are all kept, in source order.
      /// </summary>
      private List<KeyValuePair<string, JsonData> > elems;

      private string stringData;
      private int intData;
      private float floatData;
      private bool boolData;

      /// <summary>
      /// Leaves _type unset; Null() uses it and assigns the kind right after.
      /// </summary>
      private JsonData(JsonInternalString s){
         this.s = s;
      }
      internal JsonData(JsonInternalString s, List<KeyValuePair<string, JsonData> > elems, JsonType type){
         this._type = type;
         this.elems = elems;
         this.s = s;
      }
      internal JsonData(JsonInternalString s, string data){
         this._type = JsonType.String;
         this.stringData = data;
         this.s = s;
      }
      internal JsonData(JsonInternalString s, int data){
         this._type = JsonType.Integer;
         this.intData = data;
         this.s = s;
      }
      internal JsonData(JsonInternalString s, float data){
         this._type = JsonType.Float;
         this.floatData = data;
         this.s = s;
      }
      internal JsonData(JsonInternalString s, bool data){
         this._type = JsonType.Boolean;
         this.boolData = data;
         this.s = s;
      }
      internal static JsonData Null(JsonInternalString s){
         JsonData j = new JsonData(s);
         j._type = JsonType.Null;
         return j;
      }


      /// <summary>
      /// Builds a new string from the source window on every call.
      /// </summary>
      public string RawText{ get{ return s.ToString();} }
      public JsonType Kind{ get{ return _type;} }
      public JsonData this[int idx]{
         get{ return elems[idx].Value; }
      }
      public JsonData this[string idx]{
         // Linear search returning the first entry with that key. When none matches, Find yields a
         // default pair whose Value is null, so a missing key gives null rather than an exception.
         get{ return elems.Find(x=> x.Key == idx).Value; }
      }

      /// <summary>
      /// Keys are read by position; array entries report null.
      /// </summary>
      public KeyEnumerator Keys{
         get{
            return new KeyEnumerator(this);
         }
      }
      /// <summary>
      /// Walks the same list as EnumerateObject and drops the keys, so it also works on objects.
      /// </summary>
      public IEnumerable<JsonData> EnumerateArray(){
         foreach(var e in elems){
            yield return e.Value;
         }
      }
      
      public IEnumerable<KeyValuePair<string, JsonData> > EnumerateObject(){
         foreach(var e in elems){
            yield return e;
         }
      }

      public bool IsInteger{get{ return  Kind == JsonType.Integer;}}
      public bool IsFloat{get{ return  Kind == JsonType.Float;}}
      public bool IsBoolean{get{ return  Kind == JsonType.Boolean;}}
      public bool IsString{get{ return  Kind == JsonType.String;}}
      public bool IsArray{get{ return  Kind == JsonType.Array;}}
      public bool IsObject{get{ return  Kind == JsonType.Object;}}
      public bool IsNull{get{ return  Kind == JsonType.Null;}}


      /// <summary>
      /// Writes two spaces per indent level. Each child line starts with its key, or with its
      /// position for keyless array entries, then " : "; a container child puts its bracket on the
      /// next line, one level deeper. For example, [1,"a"] at indent 0 gives the lines "[", "0 :
      /// 1", "1 : a" and "]".
      /// </summary>
      public void ToString(StringBuilder sb, int indent){
         string indentStr = new String(' ', indent * 2);
         if(IsArray || IsObject){
            sb.Append(indentStr);
            sb.AppendLine(IsObject ? "{" : "[");
            int idxCnt = 0;
            foreach(var e in EnumerateObject()){
               sb.Append(indentStr);
               sb.Append((e.Key ?? idxCnt.ToString()) + " : ");
               if(e.Value.IsArray || e.Value.IsObject){
                  sb.AppendLine();
               }
               e.Value.ToString(sb, indent + 1);
               idxCnt++;
            }
            sb.Append(indentStr);
            sb.AppendLine(IsObject ? "}" : "]");
         }else{
            // String nodes print the unescaped text without quotes; other scalars print their raw
            // source text.
            sb.AppendLine((string)this);
         }
      }
      public override string ToString(){
         StringBuilder sb = new StringBuilder();
         ToString(sb, 0);
         return sb.ToString();
      }

      public class KeyEnumerator{
         JsonData json;
         internal KeyEnumerator(JsonData json){
            this.json = json;
         }
         public string this[int idx]{
            get{ return json.elems[idx].Key; }
         }
      }

      public int Count{
         get{
            if(this.elems != null){
               return this.elems.Count;
            }
            return 0;
         }
      }
      
      /// <summary>
      /// Float truncates toward zero (2.7 gives 2, -2.7 gives -2), and Boolean maps to 1 or 0.
      /// Strings, nulls and containers throw.
      /// </summary>
      public static explicit operator int(JsonData j){
         if(j.IsInteger){
            return j.intData;
         }else if(j.IsFloat){
            return (int)j.floatData;
         }else if(j.IsBoolean){
            return j.boolData ? 1 : 0;
         }else{
            throw new System.InvalidCastException("invalid cast to int from " + j.Kind.ToString());
         }
      }
      /// <summary>
      /// Only Integer widens to float; Boolean is not accepted here, unlike the int cast.
      /// </summary>
      public static explicit operator float(JsonData j){
         if(j.IsInteger){
            return (float)j.intData;
         }else if(j.IsFloat){
            return j.floatData;
         }else{
            throw new System.InvalidCastException("invalid cast to float from " + j.Kind.ToString());
         }
      }
      public static explicit operator double(JsonData j){
         if(j.IsInteger){
            return j.intData;
         }else if(j.IsFloat){
            return j.floatData;
         }else{
            throw new System.InvalidCastException("invalid cast to float from " + j.Kind.ToString());
         }
      }
      /// <summary>
      /// Does not throw for any kind: non-strings return their raw text, so a number written 2.30
      /// comes back as "2.30", and a container comes back as its source span.
      /// </summary>
      public static explicit operator string(JsonData j){
         if(j.IsString){ 
            return j.stringData;
         }else{
            return j.RawText;
         }
      }
      /// <summary>
      /// Null reads as false and Integer as nonzero; Float, String and containers throw.
      /// </summary>
      public static explicit operator bool(JsonData j){
         if(j.IsNull){
            return false;
         }else if(j.IsInteger){
            return !(j.intData == 0);
         }else if(j.IsBoolean){
            return j.boolData;
         }else{
            throw new System.InvalidCastException("invalid cast to bool from " + j.Kind.ToString());
         }
      }

   }
}

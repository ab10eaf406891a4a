/*
 * Represents a window, given by an offset and a length, over one shared source string, so the
 * parser can slice and trim input without copying characters until ToString is called. Each
 * Substring, Trim and TrimStart returns a new window on the same string. Indices passed to the
 * indexer and to Substring count from the window's own start.
 */
using UnityEngine;
using System;
using System.Linq;

namespace calmeno.json {
   internal class JsonInternalString{
      /**
       * JSONの文字列を表すデータ+αのデータ
       * 新しく文字列を作成せず、そのインスタンス上に新たにウィンドウを作る
       */
      private string str;
      private int offset;
      private int len;

      internal JsonInternalString(string str){
         this.str = str;
         this.offset = 0;
         this.len = str.Length;
      }

      internal JsonInternalString(string str, int offset, int len){
         this.str = str;
         this.offset = offset;
         this.len = len;
      }

      /// <summary>
      /// Whitespace set used by Trim and TrimStart.
      /// </summary>
      internal static char[] SPACE_CHARS = " \n\r\t".ToCharArray();

      internal JsonInternalString Trim(){
      // 前後の改行、空白、タブを削除
         int s = 0;
         int l = this.len;
         // The start moves past leading whitespace and the length shrinks from the end. If every
         // character is whitespace, l reaches 0 and an empty window results.
         while(l > 0 && SPACE_CHARS.Contains(this[s])) { s++; l--;}
         while(l > 0 && SPACE_CHARS.Contains(this[s + l - 1])) { l--;}
         return Substring(s,l);
      }
      internal JsonInternalString TrimStart(){
      // 前の改行、空白、タブを削除
         int s = 0;
         int l = this.len;
         while(l > 0 && SPACE_CHARS.Contains(this[s])) { s++; l--;}
         return Substring(s, l);
      }

      /// <summary>
      /// The index is checked against the window length, not the whole string.
      /// </summary>
      public char this [int idx]{
         get{
            if(idx < 0){
               throw new System.IndexOutOfRangeException(String.Format("str:{0}, idx:{1}", this.ToString(), idx));
            }
            if(idx >= len){
               throw new System.IndexOutOfRangeException(String.Format("str:{0}, idx:{1}", this.ToString(), idx));
            }
            return str[offset + idx];
         }
      }

      public JsonInternalString Substring(int s){
         if(s < 0 || s > len){
            throw new System.IndexOutOfRangeException(String.Format("str:{0}, s:{1}", this.ToString(), s));
         }
         // Keeps the end of the window fixed; s equal to len gives an empty window.
         return new JsonInternalString(str, offset + s, len - s);
      }
      public JsonInternalString Substring(int s, int l){
         if(s < 0 || s > len){
            throw new System.IndexOutOfRangeException(String.Format("str:{0}, s:{1}, l:{2}", this.ToString(), s, l));
         }
         if(s + l > offset + len){
            throw new System.IndexOutOfRangeException(String.Format("str:{0}, s:{1}, l:{2}", this.ToString(), s, l));
         }
         return new JsonInternalString(str, offset + s, l);
      }
      /// <summary>
      /// Copies the window's characters into a new string.
      /// </summary>
      public override string ToString(){
         return str.Substring(offset, len);
      }

      public int Length{ get {return len;}}
   }
}

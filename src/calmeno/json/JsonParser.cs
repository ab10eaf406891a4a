/*
 * Turns JSON text into a JsonData tree by recursive descent over JsonInternalString windows.
 * getToken classifies the next token, and Parse consumes tokens, advancing its ref window past
 * what it reads and recursing at each opening bracket. Parse(string) treats the whole input as the
 * body of an implicit object, so a single top-level value becomes one keyless element that is then
 * unwrapped. getNextElem and getBracePair instead read one element as an unparsed span, using
 * bracket counting to find the end of a nested value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace calmeno.json {
   public class JsonParser{
      /**
       * Jsonのパーサ.
       */

      public JsonParser(){

      }

      public static JsonData Parse(string str){
         JsonInternalString s = new JsonInternalString(str, 0, str.Length);
         JsonData j = Parse(ref s, JsonType.Object);
         // With exactly one keyless element, such as [1,2] or {"a":1}, that element is returned.
         // Input such as 1, 2 keeps the wrapper object with two keyless entries.
         if(j.Count == 1 && j.Keys[0] == null){
            j = j[0];
         }
         return j;
      }

      internal class Elem{
         internal string Key;
         internal JsonInternalString Value;
         internal TokenType Type;
         internal Elem(string key, JsonInternalString value, TokenType type){
            this.Key = key;
            this.Value = value;
            this.Type = type;
         }
      }
      /// <summary>
      /// Reads one element from the front of str: skips an optional leading comma, takes a key if a
      /// string is followed by a colon, and returns the value's raw span with its token kind. For
      /// arrays and objects the span covers the whole bracketed value. str is advanced past the
      /// value, and null is returned at end of input.
      /// </summary>
      internal static Elem getNextElem(ref JsonInternalString str){
         str = str.TrimStart();

         JsonInternalString data;
         TokenType t = getToken(str, out data);
         string key = null;
         if(t == TokenType.EOF){
            return null;
         }
         if(t == TokenType.Comma){
            str = str.Substring(1).TrimStart();
            t = getToken(str, out data);
         }

         if(t == TokenType.String){
            // キーは存在するか？
            JsonInternalString tmpStr = str.Substring(data.Length).TrimStart();
            JsonInternalString tmpData;
            TokenType tmpT = getToken(tmpStr, out tmpData);
            if(tmpT == TokenType.Colon){
               // Strips the surrounding quotes before unescaping.
               key = data.Substring(1, data.Length - 2).ToString();
               key = Escape(key);
               str = tmpStr.Substring(1).TrimStart();
               t = getToken(str, out data);
            }
         }

         if(t == TokenType.ArrayBegin){
            data = getBracePair(str, TokenType.ArrayBegin, TokenType.ArrayEnd);
         }else if(t == TokenType.ObjectBegin){
            data = getBracePair(str, TokenType.ObjectBegin, TokenType.ObjectEnd);
         }
         
         str = str.Substring(data.Length);
         return new Elem(key, data, t);
      }
      


      /// <summary>
      /// The starting window doubles as the head from which RawText is measured.
      /// </summary>
      internal static JsonData Parse(ref JsonInternalString str, JsonType type){
         return Parse(ref str, type, str);
      }

      /// <summary>
      /// Consumes elements until the input ends or a closing bracket is read, then leaves str just
      /// past that bracket so the caller continues after it. head marks where this value's text
      /// starts, which for nested calls is the opening bracket. Commas between elements are
      /// skipped.
      /// </summary>
      private static JsonData Parse(ref JsonInternalString str, JsonType type, JsonInternalString head){
         /**
          * Jsonをparseする
          * input: parse対象の文字列
          * type: arrayの場合array, objectの場合object
          * return: jsonData
          */
         List<KeyValuePair<string, JsonData> > elems = new List<KeyValuePair<string, JsonData> >();
         str = str.TrimStart(); // 先頭の空白、改行、タブを削除
         while(str.Length > 0){
            JsonInternalString data;
            TokenType t = getToken(str, out data);
            JsonInternalString tmpStr = str.Substring(data.Length).TrimStart();

            string key = null;
            JsonData j = null;

            if(t == TokenType.Comma){
               // 先頭が,であればその次のトークンを見る
               str = tmpStr;
            }else if(t == TokenType.EOF){
               // 終端だったら終了
               break; 
            }else {
               // String と :  が繋がっていればオブジェクトで
               JsonInternalString open = str;
               if(t == TokenType.String && tmpStr.Length > 0 && tmpStr[0] == ':'){
                  key = data.Substring(1, data.Length - 2).ToString();
                  key = Escape(key);
                  tmpStr = tmpStr.Substring(1).TrimStart();
                  // open points at the value rather than the key, so a keyed child's RawText
                  // excludes its key.
                  open = tmpStr;
                  
                  t = getToken(tmpStr, out data);
                  tmpStr = tmpStr.Substring(data.Length).TrimStart();
               }
               if(t == TokenType.ArrayBegin){
                  // tmpStr is already past the "[", and the recursive call advances it past the
                  // matching close.
                  j = Parse(ref tmpStr, JsonType.Array, open);
               }else if(t == TokenType.ArrayEnd){
                  // A closing bracket ends this level, and the rest after it is handed back
                  // through str.
                  str = tmpStr;
                  break;
               }else if(t == TokenType.ObjectBegin){
                  j = Parse(ref tmpStr, JsonType.Object, open);
               }else if(t == TokenType.ObjectEnd){
                  str  = tmpStr;
                  break;
               }else if(t == TokenType.String){
                  JsonInternalString tmp = data.Substring(1, data.Length - 2);
                  j = new JsonData(data, Escape(tmp.ToString()));
               }else if(t == TokenType.Other){
                  int i; float f; bool b;
                  string tmp = data.ToString();
                  // Values are tried in the order int, float, bool, null. So 12 becomes Integer,
                  // 1.5 or 1e3 becomes Float, and true becomes Boolean; float parsing uses the
                  // invariant culture, so "." is the decimal point.
                  if(int.TryParse(tmp, out i)){
                     j = new JsonData(data, i);
                  }else if(float.TryParse(tmp, NumberStyles.Float, CultureInfo.InvariantCulture, out f)){
                     j = new JsonData(data, f);
                  }else if(bool.TryParse(tmp, out b)){
                     j = new JsonData(data, b);
                  }else if(tmp == "null"){
                     j = JsonData.Null(data);
                  }else{
                     throw new Exception("parse error. Unknown Value : " + tmp.ToString());
                  }
               }
               str = tmpStr;
               elems.Add(new KeyValuePair<string, JsonData>(key, j));
            }               
         }
         // str is a suffix of the same source as head, so the difference of their lengths is the
         // text consumed since head. For example, head "[1,2] , 3" (9 chars) with ", 3" left gives
         // "[1,2] ", which is trimmed to "[1,2]".
         return new JsonData(head.Substring(0, head.Length - str.Length).Trim(), elems, type);
      }
      static string Escape(string str){
         List<char> cs = new List<char>();
         for(int i = 0; i < str.Length; i++){
            if(str[i] != '\\'){
               cs.Add(str[i]);
            }else{
               i++;
               switch(str[i]){
               case 'u':
               case 'U':
                  cs.Add(System.Convert.ToChar(System.Convert.ToInt32(str.Substring(i+1, 4), 16)));
                  i += 4;
                  break;
               case 'n':
                  cs.Add('\n');
                  break;
               case 'r':
                  cs.Add('\r');
                  break;
               case 't':
                  cs.Add('\t');
                  break;
               case 'b':
                  cs.Add('\b');
                  break;
               case 'f':
                  cs.Add('\f');
                  break;
               case '\\':
                  cs.Add('\\');
                  break;
               case '\"':
                  cs.Add('\"');
                  break;
               case '/':
                  cs.Add('/');
                  break;
               default:
                  throw new Exception("unknown excape char : " + str[i]);
               }
            }
         }
         return new string(cs.ToArray());
      }

      internal enum TokenType{
         EOF,
         Comma,
         Colon,
         ArrayBegin,
         ArrayEnd,
         ObjectBegin,
         ObjectEnd,
         String,
         Other
      };
      
      /// <summary>
      /// Classifies the token at the front of str and returns its span in data without advancing
      /// str; callers trim leading whitespace first. Punctuation gives a one-character span. A
      /// string span runs from the opening quote to the closing quote inclusive, and a backslash
      /// skips the next character, so \" does not end it. Any other token runs up to the next ], },
      /// quote, comma or whitespace.
      /// </summary>
      internal static TokenType getToken(JsonInternalString str, out JsonInternalString data){
         /**
          * トークンを一つ取得する
          */
         TokenType type = TokenType.Other;
         if(str.Length == 0){
            type = TokenType.EOF;
            data = str;
            return type;
         }

         char c = str[0];
         if(c == ','){
            type = TokenType.Comma;
            data = str.Substring(0,1);
         }else if(c== ':'){
            type = TokenType.Colon;
            data = str.Substring(0,1);
         }else if(c == '['){
            type = TokenType.ArrayBegin;
            data = str.Substring(0,1);
         }else if(c == ']'){
            type = TokenType.ArrayEnd;
            data = str.Substring(0,1);
         }else if(c == '{'){
            type = TokenType.ObjectBegin;
            data = str.Substring(0,1);
         }else if(c == '}'){
            type = TokenType.ObjectEnd;
            data = str.Substring(0,1);
         }else if(c== '"'){
            type = TokenType.String;
            int i = 1;
            while(true){
               c = str[i];
               if(c == '"'){
                  break;
               }else if(c == '\\'){
                  i++;
               }
               i++;
               // Reaching the end of the window without a closing quote throws.
               if(i == str.Length){
                  throw new Exception("string token is not end:" + str.ToString());
               }
            }
            data = str.Substring(0,i+1);
         }else {
            type = TokenType.Other;
            int i = 0;
            for(; i < str.Length; i++){
               if("]}\", \r\n\t".IndexOf(str[i]) != -1){
                  break;
               }
            }
            data = str.Substring(0,i);
         }
         return type;
      }
      /// <summary>
      /// Returns the span from the opening bracket through its matching close by counting only
      /// type1 and type2 tokens. Strings are consumed as whole tokens, so brackets inside them are
      /// not counted. Throws if the input ends first. For example, [1,[2]],3 stops at the second
      /// "]" and gives [1,[2]].
      /// </summary>
      internal static JsonInternalString getBracePair(JsonInternalString str, TokenType type1, TokenType type2){
         JsonInternalString head = str;
         int nest = 0;
         while(true){
            str = str.TrimStart();
            JsonInternalString data;
            TokenType t = getToken(str, out data);
            if(t == TokenType.EOF){
               // err
               throw new Exception("braces is not closed : " + str.ToString());
            }
            if(t == type1){
               ++nest;
            }
            if(t == type2){
               if(--nest == 0){
                  str = str.Substring(data.Length);
                  break;
               }
            }
            str = str.Substring(data.Length);
         }
         return head.Substring(0, head.Length - str.Length);
      }      
   }
}

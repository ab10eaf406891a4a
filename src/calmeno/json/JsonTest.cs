/*
 * Logs each token of a fixed sample with its kind until EOF, trimming before each read as the
 * parser does. It then parses the same sample as an object body and logs the pretty-printed tree.
 */
using UnityEngine;
using System;

namespace calmeno.json {
   public class JsonTest{
      public JsonTest() { }

      public static void Test(){
         JsonInternalString s = new JsonInternalString("{\"hoge\", 1, 2.3, \"data\":[null, true,\"\"], \"\\u6210\\u529f\":false}");
         // Windows cannot be changed after construction, so moving s2 leaves s at the start for
         // the parse below.
         JsonInternalString s2 = s;
         while(true){
            JsonInternalString data;
            s2 = s2.TrimStart();
            JsonParser.TokenType t = JsonParser.getToken(s2, out data);
            Debug.Log(string.Format("{0} : {1}", data.ToString(), t.ToString()));
            if(t == JsonParser.TokenType.EOF){
               break;
            }
            s2 = s2.Substring(data.Length);
         }

         Debug.Log(JsonParser.Parse(ref s, JsonType.Object).ToString());
      }


   }
}

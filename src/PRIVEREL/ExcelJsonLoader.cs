/*
 * Reads one sheet out of a JSON workbook and turns it into a typed object. The workbook is a JSON
 * object whose keys are sheet names and whose values are JSON strings, so each sheet is
 * deserialized a second time.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace PRIVEREL
{
    public class ExcelJsonLoader
    {
        /// <summary>
        /// Jsonテキスト・ブックから指定シートをデシリアライズしTで指定するデータクラスに変換してリターン。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="bookJsonText"></param>
        /// <param name="sheetName"></param>
        public static T LoadFromJson<T>(string bookJsonText, string sheetName)
        {
            T data = default(T);

            var book = JsonConvert.DeserializeObject<Dictionary<string, string>>(bookJsonText);

            // A missing sheet name skips deserialization and returns default(T), which is null for
            // the list types every master-data loader requests.
            if (book.ContainsKey(sheetName))
            {
                var sheet = book[sheetName];
                data = JsonConvert.DeserializeObject<T>(sheet);
            }

            return data;
        }
    }
}

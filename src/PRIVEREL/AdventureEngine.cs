/*
 * Wraps deserialized adventure command records and plays them in sequence. AdventureCommand turns
 * a record's five type/value slots into a keyed parameter table and picks the record's text for
 * the current language. AdventureEngine, a singleton, reads a JSON script into a list of
 * AdventureCommand objects. PlayAdventureRoutine then hands each command to an externally supplied
 * coroutine and waits for it to finish before starting the next. LoadScript must run and
 * onExecuteCommandRoutine must be set before playback, or there is nothing to run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CalviVio;
using Newtonsoft.Json;
using UnityEngine;

namespace PRIVEREL
{
    /// <summary>
    /// アドベンチャーコマンドクラス
    /// アドベンチャーコマンドデータをラップする
    /// </summary>
    public class AdventureCommand
    {
        AdventureCommandData _commandData = default(AdventureCommandData);
        /// <summary>
        /// Keyed by the record's paramType strings and rebuilt from scratch on every Setup call.
        /// </summary>
        Dictionary<string, object> _parameterTable = new Dictionary<string, object>();

        public AdventureCommand(AdventureCommandData command)
        {
            Setup (command);
        }

        public AdventureCommandData commandData
        {
            get{return _commandData;}
        }

        /// <summary>
        /// Replaces the record and refills the table from slots 01 to 05 in that order.
        /// AddParameter keeps the first entry for a key, so a key repeated in slots 02 and 04 keeps
        /// the slot 02 value.
        /// </summary>
        public void Setup(AdventureCommandData command)
        {
            _commandData = command;
            _parameterTable.Clear ();
            AddParameter (_commandData.paramType01,_commandData.paramValue01);
            AddParameter (_commandData.paramType02,_commandData.paramValue02);
            AddParameter (_commandData.paramType03,_commandData.paramValue03);
            AddParameter (_commandData.paramType04,_commandData.paramValue04);
            AddParameter (_commandData.paramType05,_commandData.paramValue05);
        }

        /// <summary>
        /// Picks the text field that matches LanguageManager's current language. A language outside
        /// the five listed yields an empty string, not null.
        /// </summary>
        public string GetLocalizedText()
        {
            var localize = string.Empty;
            var language = (LanguageColumnId)LanguageManager.Instance.Current;
            var textTable = new[]
            {
                new { languageId = LanguageColumnId.Japanese,text = _commandData.textJp},
                new { languageId = LanguageColumnId.English,text = _commandData.textEn},
                new { languageId = LanguageColumnId.Korean,text = _commandData.textKo},
                new { languageId = LanguageColumnId.ChineseKantai,text = _commandData.textZhCn},
                new { languageId = LanguageColumnId.ChineseHantai,text = _commandData.textZhTw}
            };
            
            var kv = textTable.Where(x => x.languageId == language).FirstOrDefault();
            if (kv != null) localize = kv.text;
            
            return localize;
        }

        /// <summary>
        /// Null or empty keys mark unused slots and are skipped.
        /// </summary>
        void AddParameter(string key, object param)
        {
            if (string.IsNullOrEmpty (key)) 
                return;
            else if (_parameterTable.ContainsKey (key))
                return;

            _parameterTable.Add (key, param);
        }

        public bool ExistParameterKey(string key)
        {
            return _parameterTable.ContainsKey (key);
        }

        /// <summary>
        /// In each Find method the default applies only to a missing key. A present key's value
        /// goes through Convert, so a stored value that can't be converted throws instead of
        /// returning defaultValue.
        /// </summary>
        public float FindParameterFloat(string key, float defaultValue = 0f)
        {
            if (_parameterTable.ContainsKey (key))
                return Convert.ToSingle (_parameterTable [key]);
            else
                return defaultValue;
        }

        public int FindParameterInteger(string key, int defaultValue = 0)
        {
            if (_parameterTable.ContainsKey (key))
                return Convert.ToInt32 (_parameterTable [key]);
            else
                return defaultValue;
        }

        public string FindParameterString(string key, string defaultValue = "")
        {
            if (_parameterTable.ContainsKey (key))
                return Convert.ToString (_parameterTable [key]);
            else
                return defaultValue;
        }
    }

    /// <summary>
    /// アドベンチャーエンジン
    /// </summary>
    public class AdventureEngine : SingletonMonoBehaviour<AdventureEngine>
    {
        List<AdventureCommand> _commands = new List<AdventureCommand>();
        /// <summary>
        /// The default handler returns null instead of a routine, so set onExecuteCommandRoutine
        /// before calling PlayAdventureRoutine.
        /// </summary>
        Func<AdventureCommand,IEnumerator> _onExecuteCommandRoutine = (command)=>{return null;};

        public Func<AdventureCommand,IEnumerator> onExecuteCommandRoutine
        {
            set {_onExecuteCommandRoutine = value;}
        }

        public void AwakeSingleton() 
        {
        }

        /// <summary>
        /// Copies the script from resources into the persistent data path, reads it back and
        /// appends one AdventureCommand per JSON entry. Earlier loads are kept, so loading two
        /// scripts plays them back to back.
        /// </summary>
        public void LoadScript(string scriptFileName)
        {		
            LocalFileSystem.FileCopyResourcesToPersistentDataRoutine(scriptFileName);
            var text = LocalFileSystem.LoadFromPersistentDataPath(scriptFileName, true);
            var commands = JsonConvert.DeserializeObject<List<AdventureCommandData>> (text);
            commands.ForEach(x => {
                var command = new AdventureCommand(x);
                _commands.Add(command);
            });
        }
        
        /// <summary>
        /// Returns the live list, so changes to it alter what PlayAdventureRoutine runs.
        /// </summary>
        public List<AdventureCommand> GetCommandList()
        {
            return _commands;
        }

        public IEnumerator PlayAdventureRoutine()
        {
            foreach(var command in _commands)
            {
                // Waiting on each started coroutine keeps the commands strictly sequential.
                yield return StartCoroutine (_onExecuteCommandRoutine (command));
            }
            yield return 0;
        }

        public void LoadCharacter(AdventureCommandData command)
        {

        }
    }
}

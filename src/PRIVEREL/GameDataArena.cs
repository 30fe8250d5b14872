/*
 * Static accessors for the arena state in the singleton GameData's arenaProgresses list. Progress
 * is always read and written on the entry with arenaId 0, while the release flag is kept per arena
 * id. Every method, getters included, first adds a default entry when none matches, so looking up
 * a new id grows the saved list and returns 0 or false.
 */
namespace PRIVEREL
{
    public class GameDataArena
    {
        /// <summary>
        /// 現在の闘技場進行度を返す
        /// </summary>
        public static int GetArenaProgress()
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
            // Find returns the first match, so when an arenaId appears twice only its first entry
            // is used.
            var arena = gamedata.arenaProgresses.Find(x => x.arenaId == 0);
            if(arena == null){//もしバグってデータが初めっからない時でも安全設計でぶっこわします(UQΣ・ε・）
                arena = new ArenaProgress();
                arena.arenaId = 0;
                gamedata.arenaProgresses.Add(arena);
            }
            return arena.progress;
        }

        /// <summary>
        /// 現在の闘技場進行度をセット
        /// </summary>
        public static void SetArenaProgress(int Progressnum)
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
            var arena = gamedata.arenaProgresses.Find(x => x.arenaId == 0);
            if(arena == null){//もしバグってデータが初めっからない時でも安全設計でぶっこわします(UQΣ・ε・）
                arena = new ArenaProgress();
                arena.arenaId = 0;
                gamedata.arenaProgresses.Add(arena);
            }
            // There is no range check; any int is stored as given.
            arena.progress = Progressnum;
        }

        /// <summary>
        /// ワールドの解禁状態をセットする
        /// </summary>
        public static void SetArenaRelease(int ArenaID,bool ReleaseWorld)
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
            var arena = gamedata.arenaProgresses.Find(x => x.arenaId == ArenaID);
            if(arena == null){//もしバグってデータが初めっからない時でも安全設計でぶっこわします(UQΣ・ε・）
                arena = new ArenaProgress();
                arena.arenaId = ArenaID;
                gamedata.arenaProgresses.Add(arena);
            }
            arena.Release = ReleaseWorld;
        }

        /// <summary>
        ///  ワールドの解禁状態を返す
        /// </summary>
        public static bool GetArenaRelease(int ArenaID)
        {
            GameData gamedata = CalviVio.Singleton<GameDataManager>.Instance.GameData;
            var arena = gamedata.arenaProgresses.Find(x => x.arenaId == ArenaID);
            if(arena == null){//もしバグってデータが初めっからない時でも安全設計でぶっこわします(UQΣ・ε・）
                arena = new ArenaProgress();
                arena.arenaId = ArenaID;
                gamedata.arenaProgresses.Add(arena);
            }
            return arena.Release;
        }
   
    }
}

/*
 * Holds service addresses as statics and fetches a leaderboard. RankUrl and CommitUrl start as
 * null and are requested from CommunityInsUnity on first use, then cached. GetLeaderBoard makes a
 * WWW request, parses the body with LitJson, and logs the ranking, nickname, score and pigUrl of
 * each entry in the "rank" array.
 */
using UnityEngine;
using System.Collections;
using LitJson;

    public class NetworkManager : MonoBehaviour
    {
        public  static string RankUrl;
        public  static string CommitUrl;
        public static string BaseUrl = "http://users.example:8100";
        public static string NoticeUrl = "http://users.example:8100/community/getNotic?app_id=YOUR_APP_ID";
        public static string AwardIconUrl = "http://users.example:8100/community/getNotic?app_id=YOUR_APP_ID&type=1";
        public static string NameUrl = "http://games.example:8100/community/nickname.php?id=";
        public static string InitLotteryUrl;
        public static string GetLotteryUrl;

        void Start()
        {

        }
        void Update()
        {

        }
        /// <summary>
        /// Null means the value has not been fetched yet. If the SDK returns null, the next call
        /// asks again.
        /// </summary>
        static string GetRankUrl()
        {
            if (RankUrl == null)
            {
                RankUrl = CommunityInsUnity.Instance.getRankUrl();
            }
            return RankUrl;
        }
        static string GetCommitUrl()
        {
            if (CommitUrl == null)
            {
                CommitUrl = CommunityInsUnity.Instance.getCommitUrl();
            }
            return CommitUrl;
        }
        IEnumerator GetLeaderBoard()
        {
            WWW rerquest = new WWW("http://ranks.example/community/getRankData?token=YOUR_TOKEN&app_id=YOUR_APP_ID&language=zh&city=1&rtype=1&limit=30");
            // Yielding the WWW object suspends the coroutine until the download finishes.
            yield return rerquest;
            print(rerquest.text);
            string leaderDataStr = rerquest.text;
            JsonData jd = JsonMapper.ToObject(leaderDataStr);
            JsonData jdItems = jd["rank"];
            // The loop runs over the "rank" array's Count, so an empty array logs nothing.
            for (int i = 0; i < jdItems.Count; i++)
            {
                Debug.Log("ranking = " + jdItems[i]["ranking"]);
                Debug.Log("nickname = " + jdItems[i]["nickname"]);
                Debug.Log("score = " + jdItems[i]["score"]);
                Debug.Log("pigUrl = " + jdItems[i]["pigUrl"]);

            }

        }
       
    }

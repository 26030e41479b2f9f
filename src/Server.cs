/*
 * Talks to the highscore web service. Each public operation serializes a request object with
 * JsonUtility and sends it through POSTRequest or GETRequest. The WaitForRequest coroutine then
 * waits for the reply and hands the body text to a lambda that parses the typed response. Every
 * request outcome updates the shared TriedToConnect flag and the Leaderboard's IsOnline state,
 * which UI code polls. Creating a player, receiving a new promotion key and publishing highscores
 * each validate the returned token before reporting success. InitializeLeaderboard publishes
 * unsynced records, and publishing in turn reloads the ranks.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Server : MonoBehaviour
{
    public static string ENCODING_STRING = "ENCODING_ALPHABET_PLACEHOLDER";
    
    // The HIGHSCORE_SERVER setting points the game at another server, such as a local stand-in.
    public static string SERVER = System.Environment.GetEnvironmentVariable("HIGHSCORE_SERVER") ?? "https://highscores.example/survive/";
    /// <summary>
    /// These URLs are concatenated once, when the class's static fields initialize, so a later
    /// change to SERVER does not reach them.
    /// </summary>
    public static string URL_GET_ALL_HIGHSCORES = SERVER + "Highscore/All";
    public static string URL_POST_CREATE_PLAYER = SERVER + "Player/New";
    public static string URL_POST_VALIDATE_PLAYER = SERVER + "Player/Validate";
    public static string URL_GET_VALIDATE_TOKEN = SERVER + "Token/Validate";
    public static string URL_POST_PUBLISH_HIGHSCORES = SERVER + "Highscore/Publish";
    public static string URL_POST_WORLD_RANKS = SERVER + "Highscore/WorldRanks";
    public static string URL_POST_CREATE_PROMOTION_KEY = SERVER + "PromotionKey/CreateOrUpdate";
    public static string URL_POST_ACTIVATE_PROMOTION_KEY = SERVER + "PromotionKey/Activate";
    public static string URL_POST_CHECK_FOR_REWARDS = SERVER + "Rewards/GetRewards";

    /// <summary>
    /// Created along with the component and exposed read-only; WaitForRequest sets its IsOnline
    /// after each request, and InitializeLeaderboard fills it with world ranks.
    /// </summary>
    private Leaderboard _leaderboard;

    public Server()
    {
        _leaderboard = new Leaderboard();
    }

    /// <summary>
    /// Stays false until the first request of any kind finishes, successfully or not;
    /// StageSelectionRow waits on it before trusting IsOnline.
    /// </summary>
    public bool TriedToConnect { get; set; }

    public Leaderboard Leaderboard
    {
        get
        {
            return _leaderboard;
        }
    }
    
    /// <summary>
    /// RequestCallback receives the raw response body; the other delegates carry a parsed result or
    /// just signal completion.
    /// </summary>
    public delegate void RequestCallback(string jsonString);
    public delegate void ValidationCallback();
    public delegate void OnSuccessCallback<T>(T value);
    public delegate void EmptySuccessCallback();

    /// <summary>
    /// Sends toJSON as a UTF-8 JSON body, and supplying post data makes WWW issue a POST. The reply
    /// is handled by a coroutine running on this component, so this method returns before the
    /// server answers.
    /// </summary>
    public void POSTRequest<T>(string url, T toJSON, RequestCallback callback)
    {
        string jsonString = JsonUtility.ToJson(toJSON);
        Debug.Log("Posting new JSON: " + jsonString);
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");
        byte[] postData = Encoding.UTF8.GetBytes(jsonString);
        WWW www = new WWW(url, postData, headers);
        StartCoroutine(WaitForRequest(www, callback));
    }

    public void GETRequest(string url, RequestCallback callback)
    {
        Debug.Log("Requesting URL: " + url);
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www, callback));
    }

    /// <summary>
    /// Passes the body to callback only when WWW reports no error. On error callback is never
    /// invoked, so continuations chained by callers stop without notice, and only IsOnline and the
    /// log record the failure.
    /// </summary>
    private IEnumerator WaitForRequest(WWW www, RequestCallback callback)
    {
        yield return www;

        // Set on both outcomes so listeners know an answer or a failure has come back.
        TriedToConnect = true;
        // check for errors
        if (www.error == null)
        {
            Leaderboard.IsOnline = true;
            Debug.Log("WWW Response: " + www.text);
            if (callback != null)
            {
                callback(www.text);
            }
        }
        else
        {
            Leaderboard.IsOnline = false;
            Debug.Log("WWW Error: " + www.error);
        }
    }

    public void ValidateToken(string token, ValidationCallback callback)
    {
        Debug.Log("Validating Token.");
        // Sends the token together with its encodeString result as query parameters; callback runs
        // only when the server answers with success true, otherwise nothing is reported.
        GETRequest(URL_GET_VALIDATE_TOKEN + "?token=" + token + "&answerToken=" + encodeString(token), result =>
        {
            TokenValidationResponse response =
                JsonUtility.FromJson<TokenValidationResponse>(result);
            if (response.success)
            {
                Debug.Log("Token successfully validated.");
                if (callback != null)
                {
                    callback();
                }
            }
        });
    }

    public void ValidatePlayer(string uid, OnSuccessCallback<PlayerValidationResponse> callback)
    {
        Debug.Log("Validating Player.");
        // Unlike the other calls, callback receives the parsed response even when success is
        // false, so the caller must inspect it.
        POSTRequest(URL_POST_VALIDATE_PLAYER, new PlayerValidation(uid), response =>
        {
            PlayerValidationResponse playerValidation =
                JsonUtility.FromJson<PlayerValidationResponse>(response);
            if (playerValidation.success) {
                Debug.Log("Player'successfully validated. Retrieved player name: " + playerValidation.name);
            }
            callback(playerValidation);
        });
    }

    public void ActivatePromotionKey(string key, string uid, OnSuccessCallback<JSON.PromotionKeyActivationResponse> callback)
    {
        Debug.Log("Activating Promotion Key : " + key);

        POSTRequest(URL_POST_ACTIVATE_PROMOTION_KEY, new JSON.PromotionKeyActivationRequest(key, uid), result =>
        {
            JSON.PromotionKeyActivationResponse activationResponse =
                JsonUtility.FromJson<JSON.PromotionKeyActivationResponse>(result);
            // callback is skipped when the reply does not parse to an object.
            if (activationResponse != null) {
                Debug.Log(string.Format("Received promotion key activation state " + activationResponse.GetResponse()));
                callback(activationResponse);
            }
        });
    }

    public void CheckForRewards(string uid, OnSuccessCallback<JSON.RewardResponse> callback) {
        Debug.Log("Checking for rewards...");
        POSTRequest(URL_POST_CHECK_FOR_REWARDS, new PlayerUID(uid), result => {
            JSON.RewardResponse rewardResponse = JsonUtility.FromJson<JSON.RewardResponse>(result);
            // Reports only when a rewards list is present; a reply without one ends the flow
            // silently.
            if (rewardResponse != null && rewardResponse.rewards != null) {
                Debug.Log("Received rewards" + rewardResponse.rewards);
                callback(rewardResponse);
            }
        });
    }

    public void CreatePlayer(OnSuccessCallback<NewPlayer> callback)
    {
        Debug.Log("Creating new Player.");
        // The new player is reported only after its token passes ValidateToken, so callback never
        // sees a player whose token failed.
        POSTRequest(URL_POST_CREATE_PLAYER, new Placeholder(), result =>
        {
            NewPlayer newPlayer = JsonUtility.FromJson<NewPlayer>(result);
            if (newPlayer != null && newPlayer.token != null && newPlayer.token.token != null)
            {
                Debug.Log("Created new Player with UID " + newPlayer.uid +". Validating it now.");
                ValidateToken(newPlayer.token.token, () => { 
                    Debug.Log("Successfully created new Player.");
                    callback(newPlayer);
                });
            }
        });
    }

    /// <summary>
    /// Only the uid is sent to the server; oldKey is used locally to decide whether the returned
    /// key needs token validation.
    /// </summary>
    public void CreateOrUpdatePromotionKey(string oldKey, string uid, OnSuccessCallback<JSON.NewPromotionKey> callback)
    {
        Debug.Log("Creating or updating Promotion Key.");
        POSTRequest(URL_POST_CREATE_PROMOTION_KEY, new PlayerUID(uid), result =>
        {
            JSON.NewPromotionKey newKey = JsonUtility.FromJson<JSON.NewPromotionKey>(result);
            if (newKey != null && newKey.key != null && newKey.token != null && newKey.token.token != null)
            {
                Debug.Log(string.Format("Received promotion key {0}.", newKey.key));
                // A new or changed key goes through ValidateToken before callback, while the same
                // key as before is passed straight back; for example, oldKey "AB12" and returned
                // "AB12" skip validation.
                if (oldKey == null || ! oldKey.Equals(newKey.key)) {
                    ValidateToken(newKey.token.token, () => { 
                        Debug.Log("Successfully validated promotion key.");
                        callback(newKey);
                    });
                    return;
                } else {
                    callback(newKey);
                }
            }
        });
    }

    /// <summary>
    /// Loads the player's world ranks into Leaderboard first. If any stage record is unsynced, it
    /// publishes before calling back, so the caller hears of completion only after the upload chain
    /// ends; callback may be null.
    /// </summary>
    public void InitializeLeaderboard(Player player, OnSuccessCallback<WorldRanksResponse> callback) {
        Debug.Log("Creating new Player.");
        POSTRequest(URL_POST_WORLD_RANKS, new PlayerUID(player.UID), result =>
        {
            WorldRanksResponse response = JsonUtility.FromJson<WorldRanksResponse>(result);
            Leaderboard.Initialize(response);
            if (HasUnpublishedHighscore(player.HighScore)) {
                PublishHighscore(player, () => {
                    if (callback != null)
                    {
                        callback(response);
                    }
                });
            } else {
                if (callback != null)
                {
                    callback(response);
                }
            }

        });
    }

    /// <summary>
    /// Builds a check string from toEncode using ENCODING_STRING's characters. toEncode must be
    /// non-empty, because its first character's alphabet index sets the starting shift. Characters
    /// not in the alphabet are copied unchanged and advance neither shift nor offset.
    /// </summary>
    public static string encodeString(string toEncode) {
        string encodingString = ENCODING_STRING;
        StringBuilder encoded = new StringBuilder();
        int shift = encodingString.IndexOf(toEncode[0]);
        int offset = 0;
        for (int i = 0; i < toEncode.Length; i++) {
            char currentChar = toEncode[i];
            if (encodingString.IndexOf(currentChar) < 0) {
                encoded.Append(currentChar);
                continue;
            }
            // offset is never reset, so each output character depends on all earlier ones: it
            // grows by the character's alphabet index plus a shift that rises by one per encoded
            // character. For example, with a 10-character alphabet and the first character at
            // index 2, shift starts at 2, the first character gives 0+2+2=4, and a second at index
            // 5 gives 4+5+3=12.
            offset += encodingString.IndexOf(currentChar);
            offset += shift++;
            // Folds offset back by Length-1 per pass until it is at most the last index;
            // continuing the example, 12-9=3, so alphabet[3] is appended.
            while (offset > encodingString.Length - 1) {
                offset -= encodingString.Length - 1;
            }
            if (encodingString.Length - 1 >= offset) {
                encoded.Append(encodingString[offset]);
            }
        }
        return encoded.ToString();
    }

    /// <summary>
    /// Returns true as soon as any stage record has IsSynced false; with no records it returns
    /// false.
    /// </summary>
    public bool HasUnpublishedHighscore(HighScore highScore)
    {
        foreach (KeyValuePair<int, HighScoreData> stage in highScore.StageHighScore)
        {
            HighScoreData highscoreData = stage.Value;
            if (!highscoreData.IsSynced)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Builds one request listing each unsynced stage's difficulty level, duration and stage
    /// number, then applies the per-stage verdicts only after the returned token validates.
    /// Accepted stages are marked synced, and rejected ones are removed from the player's local
    /// records so they are not sent again.
    /// </summary>
    public void PublishHighscore(Player player, EmptySuccessCallback callback)
    {
        // Sync all not synchronized records on server
        List<HighScoreData> notSynced = new List<HighScoreData>();
        NewHighscores newHighScores = new NewHighscores();
        newHighScores.uid = player.UID;
        foreach (var stage in player.HighScore.StageHighScore)
        {
            HighScoreData highscoreData = stage.Value;
            if (!highscoreData.IsSynced)
            {
                Debug.Log("Trying to sync highscore of stage " + highscoreData.Stage + ".");
                Highscore scoreToPublish = new Highscore();
                scoreToPublish.difficultyLevel = highscoreData.GetStageRecordDifficultyLevel();
                scoreToPublish.duration = highscoreData.GetStageRecordDuration();
                scoreToPublish.stageIndex = highscoreData.Stage;
                newHighScores.newHighscoreList.Add(scoreToPublish);
            }
        }
        POSTRequest(URL_POST_PUBLISH_HIGHSCORES, newHighScores, result =>
        {
            PublishHighscoreResponse response = JsonUtility.FromJson<PublishHighscoreResponse>(result);
            ValidateToken(response.token.token, () => { 
                foreach (PublishStageHighscoreResponse publishResponse in response.responses)
                {
                    if (publishResponse.success)
                    {
                        player.HighScore.StageHighScore[publishResponse.stageIndex].IsSynced = true;
                        Debug.Log("Highscore of stage " + publishResponse.stageIndex + " successfully synced.");
                    }
                    else
                    {
                        player.HighScore.StageHighScore.Remove(publishResponse.stageIndex);
                        Debug.Log("Removed highscore of stage " + publishResponse.stageIndex + ".");
                    }
                }
                if (callback != null)
                {
                    // Ranks are reloaded only when a callback was given, so they reflect the newly
                    // accepted records; this reload passes no callback of its own.
                    InitializeLeaderboard(player, null);
                    callback();
                }
            });
        });
    }
}

// Stand-in for the game's highscore server: players, tokens, promotion keys, rewards and records in memory,
// kept in a file when it is given one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace HighscoreServer
{
    public class HighscoreServer
    {
        private const string KEY_CHARACTERS = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

        // What the data file holds.
        private class Data
        {
            public Dictionary<string, PlayerData> players;
            public Dictionary<string, string> tokens;
        }

        private class PlayerData
        {
            public string uid;
            public string name;
            public string key;
            public int owedActivations;
            public HashSet<string> activatedKeys = new HashSet<string>();
            // stageIndex -> best record { difficultyLevel, duration }
            public SortedDictionary<int, double[]> records = new SortedDictionary<int, double[]>();
        }

        private readonly object dataLock = new object();
        private static readonly JsonSerializerOptions DATA_OPTIONS = new JsonSerializerOptions { IncludeFields = true };

        private readonly Dictionary<string, PlayerData> players = new Dictionary<string, PlayerData>();
        private readonly Dictionary<string, PlayerData> keys = new Dictionary<string, PlayerData>();
        private readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
        private readonly string dataFile;
        private readonly Random random = new Random();
        private readonly HttpListener listener = new HttpListener();
        private readonly int port;
        private Thread loop;

        /// <summary>
        /// With a data file, the data is read from it here and written to it after each change.
        /// </summary>
        public HighscoreServer(int port, string dataFile = null)
        {
            this.port = port;
            this.dataFile = dataFile;
            this.listener.Prefixes.Add(this.Url);
            if (dataFile != null && File.Exists(dataFile))
            {
                Data data = JsonSerializer.Deserialize<Data>(File.ReadAllText(dataFile), DATA_OPTIONS);
                this.players = data.players;
                this.tokens = data.tokens;
                foreach (PlayerData player in this.players.Values)
                {
                    if (player.key != null)
                    {
                        this.keys[player.key] = player;
                    }
                }
            }
        }

        public string Url
        {
            get { return "http://127.0.0.1:" + this.port + "/survive/"; }
        }

        public void Start()
        {
            this.listener.Start();
            this.loop = new Thread(this.Listen);
            this.loop.IsBackground = true;
            this.loop.Start();
        }

        public void Stop()
        {
            this.listener.Close();
            if (this.loop != null)
            {
                this.loop.Join();
            }
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = this.listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                int status;
                JsonObject answer = null;
                try
                {
                    answer = this.Answer(context.Request);
                    status = answer != null ? 200 : 404;
                }
                catch (Exception e)
                {
                    // malformed JSON is 400
                    status = e is JsonException || e is ArgumentException ? 400 : 500;
                }
                try
                {
                    context.Response.StatusCode = status;
                    if (answer != null)
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(answer.ToJsonString());
                        context.Response.ContentType = "application/json";
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    }
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // the client went away
                }
            }
        }

        private JsonObject Answer(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath;
            string route = path.StartsWith("/survive/", StringComparison.Ordinal) ? path.Substring(9) : "";
            if (request.HttpMethod == "GET" && route == "Token/Validate")
            {
                lock (this.dataLock)
                {
                    string uid;
                    string token = request.QueryString["token"];
                    if (token == null || !this.tokens.TryGetValue(token, out uid))
                    {
                        return new JsonObject { ["success"] = false };
                    }
                    return new JsonObject { ["success"] = true, ["relatedUID"] = uid };
                }
            }
            Func<PlayerData, JsonObject, JsonObject> handler = null;
            switch (route)
            {
                case "Player/New": handler = this.CreatePlayer; break;
                case "Player/Validate": handler = this.ValidatePlayer; break;
                case "PromotionKey/CreateOrUpdate": handler = this.CreateOrUpdateKey; break;
                case "PromotionKey/Activate": handler = this.ActivateKey; break;
                case "Rewards/GetRewards": handler = this.GetRewards; break;
                case "Highscore/Publish": handler = this.Publish; break;
                case "Highscore/WorldRanks": handler = this.WorldRanks; break;
            }
            if (handler == null || request.HttpMethod != "POST")
            {
                return null;
            }
            JsonObject body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = JsonNode.Parse(reader.ReadToEnd()) as JsonObject;
            }
            if (body == null)
            {
                throw new JsonException("not a JSON object");
            }
            lock (this.dataLock)
            {
                PlayerData player;
                this.players.TryGetValue(Field(body, "uid", ""), out player);
                JsonObject answer = handler(player, body);
                if (this.dataFile != null)
                {
                    File.WriteAllText(this.dataFile, JsonSerializer.Serialize(new Data { players = this.players, tokens = this.tokens }, DATA_OPTIONS));
                }
                return answer;
            }
        }

        private JsonObject CreatePlayer(PlayerData unused, JsonObject body)
        {
            PlayerData player = new PlayerData();
            int id = this.players.Count + 1;
            player.uid = Guid.NewGuid().ToString();
            player.name = "Player" + id;
            this.players[player.uid] = player;
            return new JsonObject { ["id"] = id, ["name"] = player.name, ["uid"] = player.uid, ["token"] = this.NewToken(player.uid) };
        }

        private JsonObject ValidatePlayer(PlayerData player, JsonObject body)
        {
            if (player == null)
            {
                return new JsonObject { ["success"] = false };
            }
            return new JsonObject { ["success"] = true, ["name"] = player.name, ["hasToken"] = true };
        }

        private JsonObject CreateOrUpdateKey(PlayerData player, JsonObject body)
        {
            if (player == null)
            {
                return null;
            }
            while (player.key == null)
            {
                StringBuilder key = new StringBuilder();
                for (int i = 0; i < 7; i++)
                {
                    key.Append(KEY_CHARACTERS[this.random.Next(KEY_CHARACTERS.Length)]);
                }
                if (!this.keys.ContainsKey(key.ToString()))
                {
                    player.key = key.ToString();
                    this.keys[player.key] = player;
                }
            }
            return new JsonObject { ["key"] = player.key, ["token"] = this.NewToken(player.uid) };
        }

        private JsonObject ActivateKey(PlayerData player, JsonObject body)
        {
            PlayerData owner;
            string key = Field(body, "key", "");
            string state = "NOT_FOUND";
            if (player != null && this.keys.TryGetValue(key, out owner) && owner != player)
            {
                state = "ALREADY_ACTIVATED";
                if (player.activatedKeys.Add(key))
                {
                    player.owedActivations++;
                    owner.owedActivations++;
                    state = "SUCCESS";
                }
            }
            return new JsonObject { ["response"] = state };
        }

        private JsonObject GetRewards(PlayerData player, JsonObject body)
        {
            JsonArray rewards = new JsonArray();
            if (player == null)
            {
                return new JsonObject { ["rewards"] = rewards };
            }
            for (int i = 0; i < player.owedActivations; i++)
            {
                rewards.Add(new JsonObject { ["rewardValue"] = 500, ["rewardType"] = "CASH" });
                rewards.Add(new JsonObject { ["rewardValue"] = 1, ["rewardType"] = "LEVEL_UP" });
                // an item reward: the Item's name, and its ItemQuality (0 is EPIC) as the value
                rewards.Add(new JsonObject { ["rewardValue"] = 0, ["rewardType"] = "BOOSTER" });
            }
            player.owedActivations = 0;
            return new JsonObject { ["rewards"] = rewards };
        }

        private JsonObject Publish(PlayerData player, JsonObject body)
        {
            JsonArray responses = new JsonArray();
            foreach (JsonNode node in body["newHighscoreList"] as JsonArray ?? new JsonArray())
            {
                if (!(node is JsonObject))
                {
                    throw new JsonException("a highscore is not a JSON object");
                }
                int stageIndex = (int)Field(node.AsObject(), "stageIndex", 0.0);
                double[] record = { Field(node.AsObject(), "difficultyLevel", 0.0), Field(node.AsObject(), "duration", -1.0) };
                bool success = player != null && stageIndex >= 1 && record[0] >= 1 && record[1] >= 0;
                double[] best;
                if (success && (!player.records.TryGetValue(stageIndex, out best) || IsBetter(record, best)))
                {
                    player.records[stageIndex] = record;
                }
                responses.Add(new JsonObject { ["stageIndex"] = stageIndex, ["success"] = success });
            }
            return new JsonObject { ["token"] = this.NewToken(Field(body, "uid", "")), ["responses"] = responses };
        }

        private JsonObject WorldRanks(PlayerData player, JsonObject body)
        {
            JsonArray ranks = new JsonArray();
            foreach (KeyValuePair<int, double[]> stage in player != null ? player.records : new SortedDictionary<int, double[]>())
            {
                int rank = 1;
                foreach (PlayerData other in this.players.Values)
                {
                    double[] record;
                    if (other.records.TryGetValue(stage.Key, out record) && IsBetter(record, stage.Value))
                    {
                        rank++;
                    }
                }
                ranks.Add(new JsonObject { ["rank"] = rank, ["stageIndex"] = stage.Key });
            }
            return new JsonObject { ["ranks"] = ranks };
        }

        private JsonObject NewToken(string uid)
        {
            // lowercase hex only: the client's encoder breaks on other characters
            string token = Guid.NewGuid().ToString("N");
            this.tokens[token] = uid;
            return new JsonObject { ["token"] = token };
        }

        private static bool IsBetter(double[] record, double[] other)
        {
            return record[0] != other[0] ? record[0] > other[0] : record[1] > other[1];
        }

        private static T Field<T>(JsonObject body, string name, T otherwise)
        {
            T result;
            JsonValue value = body[name] as JsonValue;
            return value != null && value.TryGetValue<T>(out result) ? result : otherwise;
        }
    }
}

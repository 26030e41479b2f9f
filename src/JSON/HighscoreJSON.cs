using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ValidationRequest
{
    public string token;
    public string uid;
    
    public ValidationRequest(string uid, string token) {
        this.token = token;
        this.uid = uid;
    }
}

[System.Serializable]
public class TokenValidationResponse
{
    public bool success;
    public string relatedUID;
}

[System.Serializable]
public class PlayerValidation
{
    public string uid;

    public PlayerValidation(string uid) {
        this.uid = uid;
    }
}

[System.Serializable]
public class PlayerValidationResponse
{
    public bool success;
    public string name;
    public bool hasToken;
}

[System.Serializable]
public class NewPlayer
{
    public string uid;
    public Token token;
}

[System.Serializable]
public class Token
{
    public string token;
}

[System.Serializable]
public class PlayerUID
{
    public string uid;

    public PlayerUID(string uid) {
        this.uid = uid;
    }
}

[System.Serializable]
public class NewHighscores
{
    public string uid;
    public List<Highscore> newHighscoreList;
    public NewHighscores() {
        newHighscoreList = new List<Highscore>();
    }
}

[System.Serializable]
public class Placeholder { }

[System.Serializable]
public class Highscore
{
    public int stageIndex;
    public int difficultyLevel;
    public float duration;
}

[System.Serializable]
public class PublishHighscoreResponse
{
    public List<PublishStageHighscoreResponse> responses;
    public Token token;
    public PublishHighscoreResponse() {
        responses = new List<PublishStageHighscoreResponse>();
    }
}

[System.Serializable]
public class PublishStageHighscoreResponse
{
    public int stageIndex;
    public bool success;
}

namespace JSON
{
    [System.Serializable]
    public class NewPromotionKey
    {
        public string key;
        public Token token;
    }

    [System.Serializable]
    public class PromotionKeyActivationRequest
    {
        public string key;
        public string uid;

        public PromotionKeyActivationRequest(string key, string uid) {
            this.key = key;
            this.uid = uid;
        }
    }

    [System.Serializable]
    public class PromotionKeyActivationResponse
    {
        const int UNKNOWN = 0;
        const int KEY_ACTIVATED = 1;
        const int KEY_NOT_ACTIVATABLE = 2;
        const int KEY_NOT_FOUND = 3;
        const int CREATOR_NOT_FOUND = 4;

        public int resposne;

        public string GetResponse() {
            switch (resposne) {
                case KEY_ACTIVATED:
                    return "Key Activated";
                case KEY_NOT_ACTIVATABLE:
                    return "Key not activatable";
                case KEY_NOT_FOUND:
                    return "Key not found";
                case CREATOR_NOT_FOUND:
                    return "Creator not found";
                default:
                    return "Unknown";
            }
        }
    }
}

namespace JSON
{
    [System.Serializable]
    public class RewardResponse
    {
        public List<Reward> rewards;
    }

    [System.Serializable]
    public class Reward
    {
        public string name;
        public string description;
    }
}

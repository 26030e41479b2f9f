/*
 * Serializable reply to a high score publish: a token plus one success result per stage.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PublishHighscoreResponse
{
    public Token token;
    public List<PublishStageHighscoreResponse> responses = new List<PublishStageHighscoreResponse>();
}

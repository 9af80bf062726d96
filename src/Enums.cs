/*
 * Shared small types: interface languages, game modes, and a friend's name and id pair.
 */
using UnityEngine;

internal enum Langues
{
    FRANCAIS, ENGLISH
}

public enum GameModes 
{
    DEFAULT = 0,
    TEAMPLAY
}

public struct PlayingFacebookFriends
{
    public string s_name;
    public string s_id;
}

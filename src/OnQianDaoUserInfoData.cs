/*
 * User summary with name and avatar strings, an integer score and a status string.
 */
using UnityEngine;


public struct OnQianDaoUserInfoData{
public string username;
public string avatar;
public int score;
public string status;
}

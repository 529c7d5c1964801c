/*
 * Log row with a score and its before and after values, a memo, and a string creation time.
 */
using UnityEngine;


public struct OnJiFenRiZhiData{
public int id;
public int user_id;
public int score;
public int before;
public int after;
public string memo;
public string createtime;
}

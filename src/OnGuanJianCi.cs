/*
 * Serializable response envelope whose payload is a plain List of strings.
 */
using System;
using System.Collections.Generic;

[Serializable]
public struct OnGuanJianCi
{
    public int code;
    public string msg;
    public List<string> data;
}

/*
 * Response envelope whose payload is a List of OnJiFenRiZhiData rows.
 */
using System.Collections.Generic;
using UnityEngine;

public struct OnJiFenRiZhiDataBack
{
    public int code;
    public string msg;
    public List<OnJiFenRiZhiData> data;
}

/*
 * Envelope with code, message, a time string and a OneQianDaoShuJvData payload.
 */
using UnityEngine;

public struct OneQianDaoShuJv{
    public int code;
    public string msg;
    public string time;
    public OneQianDaoShuJvData data;
}

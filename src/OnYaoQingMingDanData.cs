/*
 * Serializable payload with a list of OneYaoQingMingDan entries, a count, and five separate
 * inviteNum counters.
 */
using System;
using System.Collections.Generic;

[Serializable]
public struct OnYaoQingMingDanData {
    public List<OneYaoQingMingDan> list;
    public int count;
    public int inviteNumAll;
    public int inviteNumSuccess;
    public int inviteNumReview;
    public int inviteNumReject;
    public int inviteNumConsume;
}

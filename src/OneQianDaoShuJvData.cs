/*
 * Payload with a list of day numbers, an integer is_sign flag, nested user info and a rule string.
 */
using System.Collections.Generic;
using UnityEngine;

public struct OneQianDaoShuJvData{
    public List<int> days;
    public int is_sign;
    public OnQianDaoUserInfoData userInfo;
    public string rule;
}

/*
 * Serializable struct grouping three lists; in a default value every list is null.
 */
using System;
using System.Collections.Generic;

[Serializable]
public struct HunLiTiYan
{
public List<OneMyAnim> anims;

public List<MyEventWithTimee> myButtonClickedss;

public List<MingAnPeiZhii> end ;
}

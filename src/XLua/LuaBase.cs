/*
 * Two XLua delegates that take a Lua state pointer and a stack index: one returns a bool check,
 * the other returns a cast object, given a target.
 */
using System;
using RealStatePtr = System.IntPtr;

namespace XLua
{
    public delegate bool ObjectCheck(RealStatePtr L, int idx);
    public delegate object ObjectCast(RealStatePtr L, int idx, object target);
}

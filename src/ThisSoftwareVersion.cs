/*
 * Enum with three members, Free, Pay and PayExpired; a default value is Free.
 */
using UnityEngine;

public enum ThisSoftwareVersion
{
    Free,
    Pay,
    PayExpired
}

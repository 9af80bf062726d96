/*
 * UpgradePanel casts list indices straight to these values, so their order matters.
 */
using System;
using UnityEngine;

[Serializable]
public enum Skills
{
    ENERGY = 0,
    SPEED,
    STRENGTH,
    CHARGERATE,
}

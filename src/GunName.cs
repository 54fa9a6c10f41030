/*
 * Lists gun kinds with none at zero; Serializable for Unity inspectors.
 */
using System;

[Serializable]
public enum GunName
{
    none,
    m1911,
    ak47,
    m4,
    mp5,
    shotgun,
    sniper
}

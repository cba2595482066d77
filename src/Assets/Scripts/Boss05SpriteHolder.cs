/*
 * Inspector-editable group of sprite references for one boss's body, eye, shield, hand and leg
 * parts.
 */
using UnityEngine;
using System;

[Serializable]
public class Boss05SpriteHolder
{
    public Sprite body;
    public Sprite eye;
    public Sprite eyeHole;
    public Sprite shield;
    public Sprite eyeOnShield;
    public Sprite hand;
    public Sprite leg;
}

/*
 * A model's place on one target (color names the target: black, white, redpacket, rmb100, ...).
 */
using System;

[Serializable]
public class Pos
{
    public string color;
    public string postionX;
    public string postionY;
    public string postionZ;
    public string rotationX;
    public string rotationY;
    public string rotationZ;
    public string scaleX;
    public string scaleY;
    public string scaleZ;
}

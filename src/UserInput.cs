/*
 * Holds six boolean flags, one per direction, jump or special input.
 */
using UnityEngine;

public class UserInput
{
    public bool up;
    public bool down;
    public bool left;
    public bool right;
    public bool jump;
    public bool special;
}

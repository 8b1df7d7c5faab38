/*
 * A passcode the user holds, with its name.
 */
using System;

[Serializable]
public class SecretKey
{
    public string name;
    public string password;
}

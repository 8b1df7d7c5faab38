/*
 * The server's answer: a code (0 when it went well) and its data.
 */
using System;

[Serializable]
public class ResponseData<T>
{
    public int code;
    public T data;
}

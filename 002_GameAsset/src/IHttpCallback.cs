/*
 * Callback contract through which an HttpPackage response is handed to its receiver.
 */
using UnityEngine;

public interface IHttpCallback
{
    void OnHttpRespond(HttpPackage package);
}

/*
 * Empty payload, created anew for every state response.
 */
using UnityEngine;

public class SMDataSample
{
    
}

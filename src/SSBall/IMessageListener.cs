/*
 * Subscribing and unsubscribing, each reporting success as a bool.
 */
using UnityEngine;

namespace SSBall
{
    public interface IMessageListener
    {
        bool Subscribe();
        bool Unsubscribe();
    }
}

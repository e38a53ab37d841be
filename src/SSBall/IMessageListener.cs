using UnityEngine;

namespace SSBall
{
    /// <summary>
    /// Implementers must keep the name Unubscribe exactly as declared, because callers bind to it.
    /// </summary>
    public interface IMessageListener
    {
        bool Subscribe();
        bool Unubscribe();
    }
}

/*
 * Generic state-machine contracts. A state has its own ID and the next state's ID, both value
 * types. It raises responses that carry its identity and a payload, and it is entered with custom
 * data and then exited.
 */
namespace Teltebex.SM
{
    public delegate void SMDelegate<T>(T stateName);

    public delegate void StateResponseDelegate<T, U>(T identity, U data);

    public interface ISMStateCallback<T, U>
    {
        event StateResponseDelegate<T, U> onStateResponseHandler;
    }

    public interface ISMStateIdentity<T> where T : struct
    {
        T ID { get; }
        T NextStateID { get; }
    }

    public interface ISMState<T, U> : ISMStateIdentity<T>, ISMStateCallback<ISMStateIdentity<T>, U> where T : struct
    {
        void OnEnter(object customData);
        void OnExit();
    }
}

/*
 * State that holds its own ID and a following ID, logs on enter and exit, and answers straight
 * from OnEnter by raising its event with a new U.
 */
using UnityEngine;
using Teltebex.SM;

public class SMStateSample<T, U> : ISMState<T, U> 
    where T : struct
    where U : new()
{
    private T stateId;
    private T nextStateId;

    public SMStateSample(T id, T nextStateId)
    {
        stateId = id;
        this.nextStateId = nextStateId;
    }

    public T ID
    {
        get { return stateId; }
    }

    public T NextStateID
    {
        get { return nextStateId; }
    }
    public event StateResponseDelegate<ISMStateIdentity<T>, U> onStateResponseHandler; 

    public virtual void OnEnter(object customData)
    {
        Debug.Log("SMState enter with ID : " + ID);

        // Without a subscriber the state only logs and never reports completion.
        if (onStateResponseHandler != null)
        {
            onStateResponseHandler(this, new U());
        }
    }

    public virtual void OnExit()
    {
        Debug.Log("SMState exit with ID : " + ID);
    }

}

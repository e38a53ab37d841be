/*
 * Runs two state machine demos in turn from Start, each building a new SMSystem over SMStateSample
 * instances and letting its listener choose what to perform after every response. The first chain
 * is driven by NextStateID values, the second by popping states from a stack, so its order comes
 * from push order rather than from IDs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Teltebex.SM;

public class SMClientSample : MonoBehaviour
{
    /// <summary>
    /// Replaced by each demo, so the listeners act on whichever system was built last.
    /// </summary>
    SMSystem<SMEnum, SMDataSample> smSystem;

    private Stack<SMStateSample<SMEnum, SMDataSample>> stateList = new Stack<SMStateSample<SMEnum, SMDataSample>>();
    void Start()
    {

        createStateAndPerformByType();
        Debug.Log("==========================================");
        createStateAndPerformByReff();
        Debug.Log("==========================================");

    }

    void createStateAndPerformByType()
    {
        // Chain by IDs: sample leads to bobo, bobo to kalau and kalau to finish, which no added
        // state carries.
        var sample = new SMStateSample<SMEnum, SMDataSample>(SMEnum.sample, SMEnum.bobo);
        var bobo = new SMStateSample<SMEnum, SMDataSample>(SMEnum.bobo, SMEnum.kalau);
        var kalau = new SMStateSample<SMEnum, SMDataSample>(SMEnum.kalau, SMEnum.finish);

        smSystem = new SMSystem<SMEnum, SMDataSample>();
        smSystem.SetListener(typePerformResponse);
        smSystem.AddState(sample);
        smSystem.AddState(bobo);
        smSystem.AddState(kalau);

        smSystem.PerformState(SMEnum.sample);

    }

    void typePerformResponse(ISMStateIdentity<SMEnum> identity, SMDataSample data)
    {
        Debug.Log("onStateResponse : " + identity.ID.ToString());
        smSystem.PerformState(identity.NextStateID);
    }

    void createStateAndPerformByReff()
    {
        var sample = new SMStateSample<SMEnum, SMDataSample>(SMEnum.sample, SMEnum.bobo);
        var bobo = new SMStateSample<SMEnum, SMDataSample>(SMEnum.bobo, SMEnum.kalau);
        var kalau = new SMStateSample<SMEnum, SMDataSample>(SMEnum.kalau, SMEnum.sample);
        var sample2 = new SMStateSample<SMEnum, SMDataSample>(SMEnum.sample, SMEnum.bobo);
        var bobo2 = new SMStateSample<SMEnum, SMDataSample>(SMEnum.bobo, SMEnum.kalau);
        var kalau2 = new SMStateSample<SMEnum, SMDataSample>(SMEnum.kalau, SMEnum.finish);

        // Pop returns the last pushed first, so states run kalau2, bobo2, sample2, kalau, bobo,
        // sample.
        stateList = new Stack<SMStateSample<SMEnum, SMDataSample>>();
        stateList.Push(sample);
        stateList.Push(bobo);
        stateList.Push(kalau);
        stateList.Push(sample2);
        stateList.Push(bobo2);
        stateList.Push(kalau2);

        smSystem = new SMSystem<SMEnum, SMDataSample>();
        smSystem.SetListener(reffPerformResponse);
        smSystem.AddState(sample);
        smSystem.AddState(bobo);
        smSystem.AddState(kalau);
        smSystem.AddState(sample2);
        smSystem.AddState(bobo2);
        smSystem.AddState(kalau2);

        smSystem.PerformState(stateList.Pop());

    }

    void reffPerformResponse(ISMStateIdentity<SMEnum> identity, SMDataSample data)
    {
        // The first state was already popped at start, so if every state responds, the sixth
        // response finds the stack empty and ends the run.
        if (stateList.Count > 0)
        {
            Debug.Log("onStateResponse : " + identity.ID.ToString());
            var state = stateList.Pop();
            smSystem.PerformState(state);
        }
        else
            Debug.Log("onStateResponse DONE");
    }
}

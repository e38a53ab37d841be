/*
 * Inspector buttons for testing. Each one changes the current player's money, footbucks, energy or
 * mood by a fixed amount, or fires game and match events. Others shorten the booster equipped in
 * the chosen category, or clear the starter-pack records and the save data.
 */
using UnityEngine;
using System.Collections;
using AdvancedInspector;
using System.Collections.Generic;
using com.kleberswf.lib.core;

public class Cheat : MonoBehaviour
{
    [Group("Booster")]
    [Inspect, Restrict("ValidBoosters")]
	public Item.Category boosterCategory;

    [Inspect]
    public void AddMoney()
    {
        // These buttons add 1000 money or take 1000 away.
        AddMoney(1000);
    }

    [Inspect]
    public void ReduceMoney()
    {
        AddMoney(-1000);
    }

    public void AddMoney(int value)
    {
        Singleton<GameManager>.Instance.player.UpdateMoney(value);
    }

    [Inspect]
    public void AddFootbucks()
    {
        // Adds 100 footbucks, while the reduce button takes away 1000.
        AddFootbucks(100);
    }

    [Inspect]
    public void ReduceFootbucks()
    {
        AddFootbucks(-1000);
    }

    public void AddFootbucks(int value)
	{
		Singleton<GameManager>.Instance.player.UpdateFootbucks(value);
	}

	[Inspect]
	public void AddEnergy()
	{
		AddEnergy(10);
	}

	[Inspect]
	public void ReduceEnergy()
	{
		AddEnergy(-10);
	}
	
	public void AddEnergy(int value)
	{
		Singleton<GameManager>.Instance.player.UpdateEnergy(value);
	}

	[Inspect]
	public void AddMood()
	{
		AddMood(10);
	}
	
	public void AddMood(int value)
	{
		Singleton<GameManager>.Instance.player.UpdateMood(value);
	}


	[Inspect]
	public void EnableOfficialMatch(){
		GameEventsManager.MatchReady(true);
	}
	
	[Inspect]
	public void ExitMatch(){
		MatchEventsManager.ExitMatch ();
	}

	/// <summary>
	/// The Restrict attribute limits the booster dropdown to these three categories.
	/// </summary>
	private IList ValidBoosters(){
        return new Item.Category[] { Item.Category.Boots, Item.Category.Trainer, Item.Category.Agent };
    }

    [Group("Booster")]
	[Inspect]
	public void ReduceItemDuration(){
        // This does nothing unless the item equipped in boosterCategory is a Booster.
        Singleton<GameManager>.Instance.player.Equipment.ReduceBoosterDuration(boosterCategory);
	}

	[Inspect]
	public void OfferStarterPack()
	{
		GameEventsManager.OfferStarterPack();
	}

	[Inspect]
	public void ResetStarterPack()
	{
		// Both stored keys are removed, so the starter pack can be offered again. Each key name is
		// the string value attached to the DataKeys entry.
		ES2.Delete( RenlaBex.StringEnum.GetStringValue( SaveManager.DataKeys.StarterPackOffered ) );
		ES2.Delete( RenlaBex.StringEnum.GetStringValue( SaveManager.DataKeys.StarterPackExpiryTime ) );
	}

    [Inspect]
    public void ResetSave()
    {
        SaveManager.ResetAll();
    }

}

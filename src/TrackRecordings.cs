/*
 * Picks a recording text for a car model from per-model asset arrays, avoiding the most recently
 * picked names where the array allows.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Beebyte.Obfuscator;
using System.Linq;

public class TrackRecordings : MonoBehaviour
{
	public TextAsset[] bullet;
	public TextAsset[] blaze;
	public TextAsset[] r18;
	public TextAsset[] sunstorm;
	public TextAsset[] tsunami;
	public TextAsset[] vice;
	

	/// <summary>
	/// Holds up to three recently picked names, shared across all car models.
	/// </summary>
	Queue<string> lastUsedNames = new Queue<string>();

	public string GetRandomForCar(CarModel model)
	{
		TextAsset[] carRecords = null;
		switch (model) 
		{
		case CarModel.Blaze:
			{
				carRecords = blaze;
				break;
			}
		case CarModel.Bullet:
			{
				carRecords = bullet;
				break;
			}
		case CarModel.R18:
			{
				carRecords = r18;
				break;
			}
		case CarModel.Sunstorm:
			{
				carRecords = sunstorm;
				break;
			}
		case CarModel.Tsunami:
			{
				carRecords = tsunami;
				break;
			}
		case CarModel.Vice:
			{
				carRecords = vice ;
				break;
			}
		}
		
		// Models without a case here return an empty string.
		if (carRecords == null)
			return string.Empty;

		

		return GetRandomNotUsed(carRecords).text;
	}


	public TextAsset GetRandomNotUsed(TextAsset[] carRecords)
	{
		TextAsset record;

		// Redraws while the pick is among the recent names, but only while the array has more
		// records than the queue holds: with two records and two names queued, any draw is
		// accepted.
		do
		{
			record = carRecords.GetRandom();
		} while (lastUsedNames.Contains(record.name) && carRecords.Length > lastUsedNames.Count);


		lastUsedNames.Enqueue(record.name);
		if (lastUsedNames.Count > 3)
			lastUsedNames.Dequeue();
		
		return record;
	}
}

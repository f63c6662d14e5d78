/*
 * Maps string ids to save models and turns the whole set into one Hashtable, with each model's own
 * table nested under its id next to a version entry. Deserialize routes each nested table back to
 * the model registered under the same id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SaveData
{
 	/// <summary>
 	/// A model registered under the id "version" would collide with this entry and make Serialize's
 	/// Add throw.
 	/// </summary>
 	private const string _VERSION = "version";
	private Dictionary<string, AbstractSaveModel> _saveModels;
	
	public SaveData() {
		_saveModels = new Dictionary<string, AbstractSaveModel>();
	}
	
	public void RegisterSaveModel (string id, AbstractSaveModel saveModel)
	{
		if(!_saveModels.ContainsKey(id)) {
			_saveModels.Add(id, saveModel);
		} else {
			Debug.LogWarning("SaveData already contains a SaveModel with id: " + id);
		}
	}
	
	public T GetSaveModelByID<T>(string id) where T : AbstractSaveModel {
		if(_saveModels.ContainsKey(id)) {
			AbstractSaveModel saveModel = _saveModels[id];
			if(saveModel is T) {
				return (T) _saveModels[id];
			} else {
				throw new System.Exception("SaveModel with id: " + id + " is not of expected type.");
			}
		}
		
		return null;
	}
	
	public SaveData Clone ()
	{
		// Copies only the id-to-model map; both SaveData objects then refer to the same model
		// instances.
		SaveData clone = new SaveData();
		foreach (KeyValuePair<string, AbstractSaveModel> pair in _saveModels) {
			clone._saveModels.Add(pair.Key, pair.Value);
		}
		return clone;
	}
	
	public Hashtable Serialize() {
		Hashtable data = new Hashtable();
		
		data.Add(_VERSION, ApplicationSettings.VERSION);
		foreach (KeyValuePair<string, AbstractSaveModel> pair in _saveModels) {
			data.Add(pair.Key, pair.Value.Serialize());
		}
		
		return data;
	}
	
	public void Deserialize(object data) {
		if(data is Hashtable) {
			Hashtable ht = (Hashtable) data;
			foreach(object id in ht.Keys) {
				// Unknown ids and non-table values, including the version string, are skipped.
				if(_saveModels.ContainsKey(id.ToString()) && ht[id] is Hashtable) {
					_saveModels[id.ToString()].Deserialize((Hashtable) ht[id]);
				}
			}
		}
	}
}

/*
 * Keeps one SaveData per user, cloned from a template that collects every registered save model.
 * Init must run first: it creates the template and subscribes to user add and remove events, so
 * RegisterSaveObject before Init fails on a null template. A user's SaveData is cloned when the
 * user is added, so models registered later are not in it.
 */
using System.Collections.Generic;

public class SaveDataManager : Singleton<SaveDataManager>
{	
	private SaveData _emptySaveData;
	
	private Dictionary<IUser, SaveData> _userSaveData = new Dictionary<IUser, SaveData>();

	public void Init() {
		MonoBehaviourSingleton<UserManager>.instance.userAdded += _HandleUserAdded;
		MonoBehaviourSingleton<UserManager>.instance.userRemoved += _HandleUserRemoved;
		
		_emptySaveData = new SaveData();
	}

	public void RegisterSaveObject(string id, AbstractSaveModel saveObject) {
		_emptySaveData.RegisterSaveModel(id, saveObject);
	}
	
	public SaveData GetSaveData(IUser user) {
		if(_userSaveData.ContainsKey(user)) {
			return _userSaveData[user];
		} else {
			throw new System.Exception ("User " + user.id + " has no save data stored");
		}
	}

	public void SaveUser(IUser user) {
		if(_userSaveData.ContainsKey(user)) {
			// Users without stored save data are ignored by both SaveUser and LoadUser.
			user.Save(_userSaveData[user].Serialize());
		}
	}
	
	public void LoadUser(IUser user) {
		if(_userSaveData.ContainsKey(user)) {
			_userSaveData[user].Deserialize(user.Load());
		} 
	}

	public T GetSaveModel<T>(string id) where T : AbstractSaveModel {
		// Returns null when there is no current user or that user has no save data; a model of the
		// wrong type still throws from GetSaveModelByID.
		if(MonoBehaviourSingleton<UserManager>.instance.currentUser != null && _userSaveData.ContainsKey(MonoBehaviourSingleton<UserManager>.instance.currentUser)) {
			return _userSaveData[MonoBehaviourSingleton<UserManager>.instance.currentUser].GetSaveModelByID<T>(id);
		}
		return null;
	}
	
	private void _AddUserSaveData (IUser user, SaveData saveData)
	{
		if(!_userSaveData.ContainsKey(user)) {
			_userSaveData.Add(user, saveData);
		}
	}
	
	private void _RemoveUserSaveData(IUser user) {
		_userSaveData.Remove(user);
	}
	
	private void _HandleUserAdded (IUser user)
	{
		SaveData saveData = _emptySaveData.Clone();
		
		_AddUserSaveData(user, saveData);
	}

	private void _HandleUserRemoved (IUser user)
	{
		_RemoveUserSaveData(user);
	}
}

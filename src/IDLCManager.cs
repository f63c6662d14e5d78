/*
 * Checks DLC as a string list, maps names to ids, opens the store.
 */
using System;
using System.Collections.Generic;

public interface IDLCManager
{
	event Action returnFromStore;
	void Init();
	void Cleanup();
	List<string> CheckDLC();
	void AddDLCMapping(string name, object id);
	void OpenStore();
}

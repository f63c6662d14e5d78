/*
 * Injectable that receives the GameObject used as the spell collecter container.
 */
using UnityEngine;

public interface ISpellCollecterContainerInjectable : IInjectable
{
	void SetSpellCollecterContainer(GameObject spellCollecterContainer);
}

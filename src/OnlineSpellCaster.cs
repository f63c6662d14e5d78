/*
 * Casts spells across the network. Spells that target SELF are cast locally through the base
 * caster. Other spells go out as a message with the caster's net player and the spell name. On
 * receipt, the sender's controller is looked up and the base cast runs, with delivery limited to
 * local game controllers.
 */
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;

public class OnlineSpellCaster : AbstractSpellCaster
{
    private NetworkMessageHelper<PlayerStringMessage> _spellMessageHelper;
    private Dictionary<NetPlayer, AbstractGameController> _netPlayerGameControllers;

	public OnlineSpellCaster ()
	{
        _spellMessageHelper = new NetworkMessageHelper<PlayerStringMessage>(104, true);
        _spellMessageHelper.receiveMessage += _HandleReceivedSpellMessage;
	}

	public override void Cleanup()
	{
        if (_spellMessageHelper != null)
        {
            _spellMessageHelper.receiveMessage -= _HandleReceivedSpellMessage;
            _spellMessageHelper.Cleanup();
            // Nulling the helper makes a repeated Cleanup do nothing.
            _spellMessageHelper = null;
        }
	}

    public void SetNetPlayerGameControllers(Dictionary<NetPlayer, AbstractGameController> netPlayerGameControllers)
    {
        _netPlayerGameControllers = netPlayerGameControllers;
    }

    protected override string _GetTarget(AbstractSpell spell)
    {
        if (!spell.light)
        {
            return "OTHERS";
        }

        return "SELF";
    }

    protected override void _CastSpell(string spellName, AbstractGameController castingGameController, List<AbstractGameController> filteredGameControllers = null)
    {
        AbstractSpell spell = SpellManager.instance.GetSpell(spellName);
        string spellTarget = _GetTarget(spell);

        if (spellTarget == "SELF")
        {
            // Self-targeted spells stay local, and the filter argument is dropped.
            base._CastSpell(spellName, castingGameController);
        }
        else
        {
            NetPlayer netPlayer = NetPlayer.GetLocalPlayerById(castingGameController.id);
            PlayerStringMessage message = new PlayerStringMessage(netPlayer, spellName);
            Debug.Log("Start casting spell " + spellName + " message: " + message);
            // Nothing is applied here; effects are applied only in _HandleReceivedSpellMessage.
            _spellMessageHelper.Send(message);
        }
    }

    private void _HandleReceivedSpellMessage(MessageBase msg)
    {
        PlayerStringMessage _msg = (PlayerStringMessage)msg;
        string spellName = _msg.value;
        // Messages from players with no mapped controller are ignored.
        if (_netPlayerGameControllers.ContainsKey(_msg.player))
        {
            AbstractGameController gameController = _netPlayerGameControllers[_msg.player];
            List<AbstractGameController> gameControllers = new List<AbstractGameController>();
            foreach (AbstractGameController g in _gameControllers)
            {
                if (g is LocalGameController)
                {
                    gameControllers.Add(g);
                }
            }

            Debug.Log("Cast spell " + spellName + " by net player with id " + _msg.player.netId + " localGameControllers: " + gameControllers.Count);

            // The remote caster's controller acts as the casting one, so local controllers count
            // as OTHERS; the filter delivers only to LocalGameController instances.
            base._CastSpell(spellName, gameController, gameControllers);
        }
    }
}

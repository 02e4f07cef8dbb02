/*
 * Runs the client's top-level states as a stack of IGameState objects kept in static fields.
 * States are registered once by name, and SwitchState only records a pending name. Update applies
 * that pending name and then calls OnUpdate on the top state, once per call. Applying a switch
 * pops the current top (OnStateExit, then OnResume on any state below) and pushes the new one
 * (OnPause on the state below, then OnStateEnter), so a switch replaces the top entry rather than
 * growing the stack. A switch to the game state first checks the room's game and may redirect the
 * pending name to the login state with an error message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ClientProto;
using UnityEngine;

public class StateManager
{
	public static void ClearRegisteredStates()
	{
		StateManager.UnregisterState("CStateLaunch");
		StateManager.UnregisterState("CStateLogo");
		StateManager.UnregisterState("CStateDownload");
		StateManager.UnregisterState("CStateLogin");
		StateManager.UnregisterState("CStateHome");
		StateManager.UnregisterState("CStateGame");
	}

	public static void Update()
	{
		// The pending switch is applied before OnUpdate. A switch requested during the previous
		// OnUpdate therefore takes effect before any state runs this frame. A switch requested
		// inside the new state's OnStateEnter stays pending until the next Update, because
		// ApplyPendingState clears the name before pushing.
		if (StateManager.pendingStateName != null)
		{
			StateManager.ApplyPendingState();
		}
		IGameState state = StateManager.GetCurrentState();
		if (state != null)
		{
			state.OnUpdate();
		}
	}

	public static void SwitchState(string stateName, bool immediate = false)
	{
		if (stateName == null)
		{
			return;
		}
		// The name is stored even if it is not registered. ApplyPendingState then clears it and
		// records it as lastStateName without touching the stack.
		StateManager.pendingStateName = stateName;
		if (stateName == "CStateGame")
		{
			ClientProto.SC_CMD_ROOM_ENTER_body sC_CMD_ROOM_ENTER_body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
			if (sC_CMD_ROOM_ENTER_body != null)
			{
				string gameid = sC_CMD_ROOM_ENTER_body.gameid;
				// If GetGameCriticalState returns false for the room's game id, the requested game
				// switch is overwritten with a switch to login. The message goes straight to an
				// error box when the last applied state was login; otherwise it is stored on
				// LoginManager.mBackLoginReason.
				if (!LMMonoSingleton<GameManager>.GetInstance().GetGameCriticalState(gameid))
				{
					PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
					string text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_LOAD_SCENE_ERROR);
					text = text.Replace("{GAMENAME}", PlayerPrefKeys.GetLocalizedGameName(gameid));
					text = text.Replace("{HC}", "\n");
					if (StateManager.lastStateName == "CStateLogin")
					{
						GameManager.ShowErrorTips(text, GameManager.MessageBoxKind.enType_Box, string.Empty);
					}
					else
					{
						LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason = text;
					}
					// Because of the return below, immediate is ignored on this path, so the login
					// switch waits for the next Update.
					StateManager.pendingStateName = "CStateLogin";
					return;
				}
			}
		}
		if (immediate)
		{
			StateManager.ApplyPendingState();
		}
	}

	public static void RegisterState(string stateName, IGameState state)
	{
		if (stateName == null || state == null)
		{
			return;
		}
		if (StateManager.registeredStates.ContainsKey(stateName))
		{
			return;
		}
		// Initialize runs once per name. A second registration under the same name is ignored, and
		// that state object is never initialized.
		state.Initialize();
		StateManager.registeredStates.Add(stateName, state);
	}

	private static IGameState UnregisterState(string stateName)
	{
		if (stateName == null)
		{
			return null;
		}
		IGameState result;
		if (!StateManager.registeredStates.TryGetValue(stateName, out result))
		{
			return null;
		}
		result.Release();
		StateManager.registeredStates.Remove(stateName);
		return result;
	}

	private static void PushState(IGameState state)
	{
		if (state == null)
		{
			return;
		}
		if (StateManager.stateStack.Count > 0)
		{
			StateManager.stateStack.Peek().OnPause();
		}
		StateManager.stateStack.Push(state);
		state.OnStateEnter();
	}

	private static void PushStateByName(string stateName)
	{
		if (stateName == null)
		{
			return;
		}
		IGameState state;
		if (!StateManager.registeredStates.TryGetValue(stateName, out state))
		{
			return;
		}
		StateManager.PushState(state);
	}

	private static IGameState PopState()
	{
		if (StateManager.stateStack.Count == 0)
		{
			return null;
		}
		IGameState state = StateManager.stateStack.Pop();
		state.OnStateExit();
		if (StateManager.stateStack.Count > 0)
		{
			StateManager.stateStack.Peek().OnResume();
		}
		return state;
	}

	private static IGameState GetCurrentState()
	{
		if (StateManager.stateStack.Count <= 0)
		{
			return null;
		}
		return StateManager.stateStack.Peek();
	}

	public static void ExitAllStates()
	{
		while (StateManager.stateStack.Count > 0)
		{
			// Unlike PopState, this calls no OnResume on the states left below while emptying the
			// stack.
			StateManager.stateStack.Pop().OnStateExit();
		}
	}

	private static void ApplyPendingState()
	{
		IGameState state = null;
		StateManager.registeredStates.TryGetValue(StateManager.pendingStateName, out state);
		StateManager.lastStateName = StateManager.pendingStateName;
		StateManager.pendingStateName = null;
		if (state == null)
		{
			return;
		}
		// Switching to the state already on top leaves the stack alone, so its exit and enter
		// callbacks do not re-run, though lastStateName is still updated.
		if (StateManager.stateStack.Count > 0 && state == StateManager.stateStack.Peek())
		{
			return;
		}
		// PopState on an empty stack returns null, so the first switch just pushes. Because the
		// old top is popped first, the state below it (if any) gets OnResume and then OnPause from
		// the push.
		StateManager.PopState();
		StateManager.PushState(state);
	}

	public static string GetLastStateName()
	{
		return StateManager.lastStateName;
	}

	private static string pendingStateName;

	private static string lastStateName;

	private static Dictionary<string, IGameState> registeredStates = new Dictionary<string, IGameState>();

	private static Stack<IGameState> stateStack = new Stack<IGameState>();
}

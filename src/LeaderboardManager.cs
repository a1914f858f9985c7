/*
 * Declares no members of its own, so any behaviour comes from the generic Manager base.
 */
using UnityEngine;

public class LeaderboardManager : Manager<LeaderboardManager> {}

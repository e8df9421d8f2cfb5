// Stand-in for the OpenFeint social gaming plugin: counts dashboard launches and records
// achievement unlocks instead of talking to a server.
using System;
using System.Collections.Generic;

public static class OpenFeint
{
    static int dashboardLaunches;
    static readonly List<int> unlockedAchievements = new List<int>();

    /// <summary>Number of LaunchDashboard calls.</summary>
    public static int DashboardLaunches
    {
        get { return dashboardLaunches; }
    }

    /// <summary>Id of each UnlockAchievement call, in order (repeats included).</summary>
    public static List<int> UnlockedAchievements
    {
        get { return unlockedAchievements; }
    }

    public static void LaunchDashboard()
    {
        dashboardLaunches++;
    }

    public static void UnlockAchievement(int achievementId)
    {
        unlockedAchievements.Add(achievementId);
    }

    public static void Reset()
    {
        dashboardLaunches = 0;
        unlockedAchievements.Clear();
    }
}

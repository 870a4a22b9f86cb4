/*
 * Holds the string names used as keys when adding listeners and raising events through
 * LANRIDOREventManager.
 */
using UnityEngine;
using UnityEngine.Events;

public class LANRIDOREvent {
    public static string NO_MONEY = "no_money";
    public static string CLOUD_LOAD_START = "cloud_load_start";
    public static string CLOUD_LOADED = "cloud_loaded";
    public static string BUY = "buy";
    public static string UPDATE_GUI = "update_gui";
}

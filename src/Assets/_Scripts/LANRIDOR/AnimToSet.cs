/*
 * Groups an Animator and a parameter name with a bool, int and float value.
 */
using UnityEngine;

struct AnimToSet
{
    public Animator animator;
    public string name;
    public bool boolValue;
    public int intValue;
    public float floatValue;
}

/*
 * Holds the shared TStyle list, which TextStyle looks up by enum index.
 */
using UnityEngine;

public class TextStylesBase : MonoBehaviour
{
    public TStyle[] styles;
}

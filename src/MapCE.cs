/*
 * A MapBase subclass that adds nothing; the CE hit test is chosen by isMapCE.
 */
using UnityEngine;

public class MapCE : MapBase 
{
    
}

/*
 * Marks an object as loose food; a hungry fish that reaches it gains hungerRecoveryAmount.
 */
using UnityEngine;

public class Food : MonoBehaviour
{
    public int hungerRecoveryAmount = 5;
}

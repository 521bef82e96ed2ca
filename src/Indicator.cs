/*
 * Empty behaviour on Player whose enabled flag the tests check on pause and resume.
 */
using UnityEngine;

public class Indicator : MonoBehaviour {
}

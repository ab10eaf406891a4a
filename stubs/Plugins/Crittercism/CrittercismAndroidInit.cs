// Stand-in for the Crittercism plug-in's start-up component: there is no crash reporting here.
using UnityEngine;

public class CrittercismAndroidInit : MonoBehaviour
{
}

/*
 * Once the component starts, puts all Lines into ThanksMesh, one per line.
 */
using System.Linq;
using System;
using UnityEngine;
using Torvavan;
using Torvavan.Animators;

public class AboutLoader : MonoBehaviour
{
    public string[] Lines;
    public TextMesh ThanksMesh;


    // Use this for initialization
    void Start()
    {
        ThanksMesh.text = string.Join(Environment.NewLine, Lines);
    }

}

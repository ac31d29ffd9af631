// The library caller's part for the README's example: what a game that uses the
// entry point and localization libraries would hand in. Reached from the start with `call`.
using System;
using SyreVik.Framework;
using SyreVik.Localization;
using UnityEngine;

/// <summary>An entry point that prints each event it handles.</summary>
public class PrintingEntryPoint : BaseEntryPoint
{
    public static void MakeCurrent()
    {
        EntryPointHelper.SetCurrentEntry(new PrintingEntryPoint());
    }

    public override void HandleEvent(EntryEvent eventEnum, object data)
    {
        Console.WriteLine("[entry point] " + eventEnum + " " + data);
    }
}

/// <summary>A localize object that, told of a language change, prints the language it reads.</summary>
public class PrintingLocalizeObject : WelviraLocalizeObject
{
    public static void Add(string name)
    {
        new GameObject(name).AddComponent<PrintingLocalizeObject>();
    }

    /// <summary>Destroyed at the end of the frame, as the engine does.</summary>
    public static void Remove(string name)
    {
        Destroy(GameObject.Find(name));
    }

    protected override void OnInit()
    {
        OnLanguageChangedCB = delegate
        {
            Console.WriteLine("[localize] " + name + " reads " + WelviraLocalization.instance.currentLanguage);
        };
    }
}

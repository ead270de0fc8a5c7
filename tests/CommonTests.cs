/*
 * Checks a material factory and a set of small extension helpers. The factory test starts the
 * MainMenu scene. It expects one cached material per shader name, an exception for an unknown
 * shader, and destruction of the cached materials on Dispose. The helper test works on plain
 * values: list membership, random removal, wrap-around index steps, range mapping and first or
 * last letters. Each expected value can be traced by hand.
 */
using System;
using System.Collections.Generic;
using CommonBool;
using CommonList;
using CommonMaths;
using CommonString;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

public class CommonTests
{
    [Fact]
    public void J42_MaterialFactoryMakesOneMaterialPerShaderAndDisposesThem()
    {
        Play.Start("MainMenu");
        var factory = new MaterialFactory();
        Material material = factory.Get("Standard");
        Assert.Same(material, factory.Get("Standard"));
        Assert.Equal("PostFX - Standard", material.name);
        // A shader name the host never registered must raise ArgumentException rather than yield a
        // material.
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));

        factory.Dispose();
        // The wait lets the destruction take effect before the null comparison; the next Get must
        // then build a new material instead of returning the destroyed one.
        Play.Do("wait 1");
        Assert.True(material == null);
        Assert.NotSame(material, factory.Get("Standard"));
    }

    [Fact]
    public void J43_CommonExtensions()
    {
        Assert.True("b".IsIn(new List<string> { "a", "b" }));
        Assert.True(3.IsNotIn(new List<int> { 1, 2 }));
        Assert.True(0.5f.IsIn(new List<float> { 0.5f }));

        var list = new List<int> { 7, 8, 9 };
        int removed = list.RemoveRandom();
        Assert.DoesNotContain(removed, list);
        Assert.Equal(2, list.Count);
        // An empty list must throw IndexOutOfRangeException rather than return a default.
        Assert.Throws<IndexOutOfRangeException>(() => new List<int>().RemoveRandom());

        // Up with arguments 3, 2 wraps to 0 and Down with 3, 0 wraps to 2.
        Assert.Equal(0, Loop.Up(3, 2));
        Assert.Equal(2, Loop.Down(3, 0));
        // With a step of 5, 6 moving up gives 1 (6 − 5) and 3 moving down gives 8 (3 + 5). With a
        // first argument of 6, both 1 + 5 and 4 − 5 fall outside, and the index is expected back
        // unchanged.
        Assert.Equal(1, Loop.UpLine(10, 6, 5));
        Assert.Equal(8, Loop.DownLine(10, 3, 5));
        Assert.Equal(1, Loop.DownLine(6, 1, 5));
        Assert.Equal(4, Loop.UpLine(6, 4, 5));

        Assert.Equal(50f, 5f.Map(0, 10, 0, 100));
        // Only the absolute value is checked, since the sign is chosen at random.
        Assert.Equal(4, Math.Abs(4.WithRandomSign()));

        Assert.Equal("S", "Slinky".FirstLetter());
        Assert.Equal("y", "Slinky".LastLetter());
        // Both letter helpers must throw on an empty string instead of returning an empty result.
        Assert.Throws<ArgumentOutOfRangeException>(() => "".FirstLetter());
        Assert.Throws<ArgumentOutOfRangeException>(() => "".LastLetter());
    }
}

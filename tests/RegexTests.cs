/*
 * Tests the wrappers that hold managed objects behind native pointers. Each wrapper is a 4-byte
 * slot that an Init call fills, a Release call zeroes and an As call reads back as the managed
 * object. The tests check that copies get their own slot but reach the same target, and that
 * comparing an empty wrapper throws. They also check that regex wrappers built from
 * null-terminated UTF-16 strings match native text, and that the match, group, capture and
 * collection wrappers report the data of a System.Text.RegularExpressions match.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

public unsafe class RegexTests
{
    /// <summary>
    /// Runs once with a string and once with a boxed int, so both a reference-type target and a
    /// value-type target go through the same wrappers.
    /// </summary>
    [Theory]
    [InlineData("text")]
    [InlineData(42)]
    public void HandleWrappersCopyAssignCompareAndRelease(object target)
    {
        CMObject wrapped, copy, assigned;
        Module1.InitObject(&wrapped, target);
        Module1.InitObject(&copy, &wrapped);
        // The copy's slot value differs from the source's, yet both lead to the very same managed
        // object.
        Assert.NotEqual(*(int*)&wrapped, *(int*)&copy);
        Assert.Same(Module1.AsObject(&wrapped), Module1.AsObject(&copy));

        // The one-argument InitObject leaves the wrapper without a target, which IsNullObject
        // reports as 1.
        Module1.InitObject(&assigned);
        Assert.Equal(1, Module1.IsNullObject(&assigned));
        Module1.AssignObject(&assigned, &wrapped);
        Assert.Equal(0, Module1.IsNullObject(&assigned));
        // ObjectsEqual and ObjectsDiffer answer with the ints 1 and 0, not bools.
        Assert.Equal(1, Module1.ObjectsEqual(&assigned, &wrapped));
        Assert.Equal(0, Module1.ObjectsDiffer(&assigned, &wrapped));

        Module1.ReleaseObject(&wrapped);
        // Releasing the source zeroes only its slot; the copy still reaches the target, so each
        // wrapper holds the object on its own.
        Assert.Equal(0, *(int*)&wrapped);
        Assert.Same(target, Module1.AsObject(&copy));
        Module1.ReleaseObject(&copy);
        Module1.ReleaseObject(&assigned);

        // The same copy-then-release-the-source check for the argument exception wrapper.
        // AsException takes the base exception wrapper, hence the cast of kept.
        var error = new ArgumentException(target.ToString());
        CMArgumentException thrown, kept;
        Module1.InitArgumentException(&thrown, error);
        Module1.InitArgumentException(&kept, &thrown);
        Module1.ReleaseArgumentException(&thrown);
        Assert.Same(error, Module1.AsException((CMException*)&kept));
        Module1.ReleaseArgumentException(&kept);
    }

    [Fact]
    public void ObjectsEqualOnANullTargetThrows()
    {
        // Both wrappers live in 4-byte blocks from Module1.@new. The empty one has no target, so
        // the comparison throws NullReferenceException instead of returning 0.
        CMObject* empty = Module1.InitObject((CMObject*)Module1.@new(4));
        CMObject* other = Module1.InitObject((CMObject*)Module1.@new(4), "x");
        Assert.Throws<NullReferenceException>(() => Module1.ObjectsEqual(empty, other));
        Module1.ReleaseObject(empty);
        Module1.ReleaseObject(other);
    }

    [Fact]
    public void RegexMatchesNativeStringsAndReadsTheMatchData()
    {
        CMRegex regex, ignoringCase;
        // fixed pins the strings so their char pointers stay valid and null-terminated for the
        // native calls. The pattern a(b+)c finds abbc at index 1 and abc at index 6 of the input.
        fixed (char* pattern = "a(b+)c", upper = "A(B+)C", input = "xabbc abc", plain = "xyz") {
            Module1.InitRegex(&regex, pattern);
            Assert.True(Module1.IsMatch(&regex, input));
            Assert.False(Module1.IsMatch(&regex, plain));
            // With a start offset of 6 the rest is abc, which matches; from 7 only bc is left,
            // which does not.
            Assert.True(Module1.IsMatch(&regex, input, 6));
            Assert.False(Module1.IsMatch(&regex, input, 7));
            // The static overload takes the input first and the pattern second; matching is
            // case-sensitive, so A(B+)C fails.
            Assert.True(Module1.IsMatch(input, pattern));
            Assert.False(Module1.IsMatch(input, upper));

            // The options are passed as the int value of RegexOptions. Initialising the same
            // wrapper again with None makes the match case-sensitive.
            Module1.InitRegexWithOptions(&ignoringCase, upper, (int)RegexOptions.IgnoreCase);
            Assert.True(Module1.IsMatch(&ignoringCase, input));
            Module1.InitRegexWithOptions(&ignoringCase, upper, (int)RegexOptions.None);
            Assert.False(Module1.IsMatch(&ignoringCase, input));
        }

        // first is abbc at index 1 with length 4, and its group 1 is bb at index 2 with length 2.
        Match first = Module1.AsRegex(&regex).Match("xabbc abc");
        CMMatch match;
        CMGroup group;
        CMGroupCollection groups;
        CMCapture capture;
        CMCaptureCollection captures;
        CMMatchCollection matches;
        Module1.InitMatch(&match, first);
        // The match wrapper is handed to the group and capture readers through pointer casts, and
        // they report the whole match's success, index and length.
        Assert.True(Module1.GroupSuccess((CMGroup*)&match));
        Assert.Equal(1, Module1.CaptureIndex((CMCapture*)&match));
        Assert.Equal(4, Module1.CaptureLength((CMCapture*)&match));

        Module1.InitGroupCollection(&groups, first.Groups);
        // There are two groups, the whole match and group 1. The read-only and synchronized flags
        // come back as the ints 1 and 0.
        Assert.Equal(2, Module1.GroupCollectionCount(&groups));
        Assert.Equal(1, Module1.GroupCollectionIsReadOnly(&groups));
        Assert.Equal(0, Module1.GroupCollectionIsSynchronized(&groups));
        Module1.InitGroup(&group, first.Groups[1]);
        Assert.Equal(2, Module1.CaptureIndex((CMCapture*)&group));
        Assert.Equal(2, Module1.CaptureLength((CMCapture*)&group));

        Module1.InitCaptureCollection(&captures, first.Groups[1].Captures);
        Assert.Equal(1, Module1.CaptureCollectionCount(&captures));
        Assert.Equal(1, Module1.CaptureCollectionIsReadOnly(&captures));
        Assert.Equal(0, Module1.CaptureCollectionIsSynchronized(&captures));
        Module1.InitCapture(&capture, first.Groups[1].Captures[0]);
        Assert.Equal(2, Module1.CaptureLength(&capture));

        // Matches finds abbc and abc, so the collection counts 2.
        Module1.InitMatchCollection(&matches, Module1.AsRegex(&regex).Matches("xabbc abc"));
        Assert.Equal(2, Module1.MatchCollectionCount(&matches));
        Assert.Equal(1, Module1.MatchCollectionIsReadOnly(&matches));
        Assert.Equal(0, Module1.MatchCollectionIsSynchronized(&matches));

        Module1.ReleaseMatch(&match);
        Module1.ReleaseGroup(&group);
        Module1.ReleaseGroupCollection(&groups);
        Module1.ReleaseCapture(&capture);
        Module1.ReleaseCaptureCollection(&captures);
        Module1.ReleaseMatchCollection(&matches);
        // The regex wrapper is released through the object release by a cast, which zeroes its
        // slot like any other wrapper.
        Module1.ReleaseObject((CMObject*)&regex);
        Assert.Equal(0, *(int*)&regex);
    }

    [Fact]
    public void RegexRefusesABadPatternAndAStartPastTheInput()
    {
        CMRegex* regex = (CMRegex*)Module1.@new(4);
        fixed (char* bad = "a(b", pattern = "b", input = "abc") {
            // A lambda cannot capture a fixed local, so the pinned pointers are copied to ordinary
            // locals first.
            char* badPattern = bad, text = input;
            // The unbalanced a(b fails to parse and throws ArgumentException. Afterwards a start
            // of 4 on the 3-character input throws ArgumentOutOfRangeException.
            Assert.Throws<ArgumentException>(() => Module1.InitRegex(regex, badPattern));
            Module1.InitRegex(regex, pattern);
            Assert.Throws<ArgumentOutOfRangeException>(() => Module1.IsMatch(regex, text, 4));
        }
        Module1.ReleaseObject((CMObject*)regex);
    }
}

/*
 * Exercises the module's vectors of CStrings and of ints: buying storage, filling and moving
 * elements in, size and capacity, checked iterators, forward and backward range copies, and
 * tidying. A vector is a 24-byte block whose int at byte 12 points at the first element and whose
 * int at byte 16 points one past the last. The tests set the byte-16 end by hand after filling. A
 * CString is one 4-byte slot pointing at its text, so string arrays are read slot by slot.
 */
using System;
using Xunit;

public unsafe class VectorTests
{
    /// <summary>
    /// Builds a CString in a fresh 4-byte block; the added \0 gives ConstructString the terminator
    /// it reads up to.
    /// </summary>
    static ATL.g* NewString(string text)
    {
        ATL.g* s = (ATL.g*)Module1.@new(4);
        fixed (byte* bytes = System.Text.Encoding.ASCII.GetBytes(text + "\0")) {
            Module1.ConstructString(s, (sbyte*)bytes, Module1.DefaultStringManager());
        }
        return s;
    }

    /// <summary>
    /// Reads the text of the CString that sits index slots after s.
    /// </summary>
    static string Read(ATL.g* s, int index = 0)
    {
        return new string(Module1.GetStringBuffer((ATL.aa*)((int*)s + index)));
    }

    static int[] Read(int* first, int count)
    {
        var ints = new int[count];
        System.Runtime.InteropServices.Marshal.Copy((IntPtr)first, ints, 0, count);
        return ints;
    }

    /// <summary>
    /// Follows the pointer at byte 12 of the vector to its first int.
    /// </summary>
    static int* Ints(std.ah* v)
    {
        return (int*)*(int*)((byte*)v + 12);
    }

    [Fact]
    public void StringVectorHoldsCopiesAndCopiesItsRanges()
    {
        std.ag* v = Module1.InitStringVector((std.ag*)Module1.@new(24));
        ATL.g* source = (ATL.g*)Module1.@new(12);
        // A null first argument still constructs each copy in place, here in the three slots of a
        // 12-byte source array.
        Module1.ConstructStringAt(null, source, NewString("x"));
        Module1.ConstructStringAt(null, (ATL.g*)((int*)source + 1), NewString("y"));
        Module1.ConstructStringAt(null, (ATL.g*)((int*)source + 2), NewString("z"));
        ATL.g* fill = NewString("fill");

        // Buying 4 gives room for 4. MoveStrings copies x, y and z and returns first + 3, and the
        // fill adds one more string after them, so the end stored at byte 16 is first + 4.
        Assert.True(Module1.StringVectorBuy(v, 4));
        ATL.g* first = (ATL.g*)*(int*)((byte*)v + 12);
        ATL.g* end = Module1.MoveStrings(v, source, (ATL.g*)((int*)source + 3), first);
        *(int*)((byte*)v + 16) = (int)Module1.StringVectorFill(v, end, 1, fill);
        Module1.DestroySingleString(fill);
        Assert.Equal(4u, Module1.StringVectorSize(v));
        Assert.Equal(4u, Module1.StringVectorCapacity(v));
        Assert.Equal(0x3FFFFFFFu, Module1.StringVectorMaxSize(v));
        Assert.Equal("x y z fill", string.Join(" ", Read(first), Read(first, 1), Read(first, 2), Read(first, 3)));
        // The first slots hold different text addresses, so the vector owns copies, not the
        // source's buffers.
        Assert.NotEqual(*(int*)source, *(int*)first);

        std.ac begin, last;
        Module1.StringVectorBegin(v, &begin);
        Module1.StringVectorEnd(v, &last);
        Assert.Equal(4, Module1.StringIteratorDistance(&last, &begin));
        Module1.AdvanceStringConstIterator(&begin, 1);
        Assert.Equal("y", Read(Module1.ConstStringPointer(&begin)));
        ATL.g* copy = (ATL.g*)Module1.@new(12);
        // Copying from the second element to the end writes 3 strings and returns the slot after
        // the last one, copy + 3.
        Assert.Equal((IntPtr)((int*)copy + 3), (IntPtr)Module1.CopyStringConstRange(v, begin, last, copy));
        Assert.Equal("y z fill", string.Join(" ", Read(copy), Read(copy, 1), Read(copy, 2)));

        std.ad from, to;
        Module1.StringVectorBegin(v, &from);
        Module1.AdvanceStringIterator(Module1.StringVectorBegin(v, &to), 2);
        // from is the first element and to is the third, so two strings overwrite copy's first two
        // and fill stays third.
        Module1.CopyStringRange(v, from, to, copy);
        Assert.Equal("x y fill", string.Join(" ", Read(copy), Read(copy, 1), Read(copy, 2)));
        // StringsDiffer compares text: x and y differ, while copy's x and the vector's x do not.
        Assert.True(Module1.StringsDiffer(copy, (ATL.g*)((int*)copy + 1)));
        Assert.False(Module1.StringsDiffer(copy, first));

        // Copies the range x, y so that it ends at slot 3, working from the back. Slot 2 gets y
        // and slot 1 gets x, giving x x y fill.
        Module1.CopyStringsBackward(first, (ATL.g*)((int*)first + 2), (ATL.g*)((int*)first + 3), default, default, default);
        Assert.Equal("x x y fill", string.Join(" ", Read(first), Read(first, 1), Read(first, 2), Read(first, 3)));
        // Fills slots 0 and 1 with copy's third string, fill.
        Module1.FillStrings(first, (ATL.g*)((int*)first + 2), (ATL.g*)((int*)copy + 2));
        Assert.Equal("fill fill y", string.Join(" ", Read(first), Read(first, 1), Read(first, 2)));

        // Tidying frees the storage, so capacity drops to 0. Destroying the vector afterwards
        // leaves its first int zero.
        Module1.TidyStringVector(v);
        Assert.Equal(0u, Module1.StringVectorCapacity(v));
        Module1.DestroyStringVector((std.ai*)v);
        Assert.Equal(0, *(int*)v);
    }

    [Fact]
    public void IntVectorHoldsFillsAndCopiesItsRanges()
    {
        std.ah* v = Module1.InitIntVector((std.ah*)Module1.@new(24));
        int* source = (int*)Module1.@new(12);
        source[0] = 1;
        source[1] = 2;
        source[2] = 3;
        int seven = 7;

        // Buys 6, fills two 7s from the start, then moves 1, 2, 3 after them: size 5, capacity 6.
        Assert.True(Module1.IntVectorBuy(v, 6));
        int* end = Module1.IntVectorFill(v, Ints(v), 2, &seven);
        *(int*)((byte*)v + 16) = (int)Module1.MoveInts(v, source, source + 3, end);
        Assert.Equal(5u, Module1.IntVectorSize(v));
        Assert.Equal(6u, Module1.IntVectorCapacity(v));
        Assert.Equal(new[] { 7, 7, 1, 2, 3 }, Read(Ints(v), 5));

        std.ae begin, last;
        Module1.IntVectorBegin(v, &begin);
        Module1.IntVectorEnd(v, &last);
        Assert.Equal(5, Module1.IntIteratorDistance(&last, &begin));
        // Advancing by 2 lands on the 1, so copying to the end gives 1, 2, 3 and returns copy + 3.
        Module1.AdvanceIntConstIterator(&begin, 2);
        int* copy = (int*)Module1.@new(12);
        Assert.Equal((IntPtr)(copy + 3), (IntPtr)Module1.CopyIntConstRange(v, begin, last, copy));
        Assert.Equal(new[] { 1, 2, 3 }, Read(copy, 3));

        std.af from, to;
        // from is index 1 and to is index 4, so the copy takes 7, 1, 2.
        Module1.AdvanceIntIterator(Module1.IntVectorBegin(v, &from), 1);
        Module1.AdvanceIntIterator(Module1.IntVectorBegin(v, &to), 4);
        Module1.CopyIntRange(v, from, to, copy);
        Assert.Equal(new[] { 7, 1, 2 }, Read(copy, 3));

        // Moves 1, 2, 3 from indexes 2 to 4 so that they end at index 6, that is into indexes 3 to
        // 5. Index 5 lies past the size but within the capacity of 6; index 2 keeps its 1.
        Module1.CopyIntsBackward(Ints(v) + 2, Ints(v) + 5, Ints(v) + 6, default, default, default);
        Assert.Equal(new[] { 7, 7, 1, 1, 2, 3 }, Read(Ints(v), 6));
        Module1.FillIntRange(Ints(v), Ints(v) + 3, &seven);
        Assert.Equal(new[] { 7, 7, 7, 1, 2, 3 }, Read(Ints(v), 6));

        Module1.TidyIntVector(v);
        Assert.Equal(0u, Module1.IntVectorCapacity(v));
        Module1.DestroyIntVector((std.aj*)v);
        Assert.Equal(0, *(int*)v);
    }

    [Fact]
    public void IteratorsStayInTheirVectorAndBuyingPastTheMaximumFails()
    {
        // The string vector's end is never set, so its end is its begin. The int vector holds two
        // copies of its own first element.
        std.ag* strings = Module1.InitStringVector((std.ag*)Module1.@new(24));
        std.ah* ints = Module1.InitIntVector((std.ah*)Module1.@new(24));
        Module1.StringVectorBuy(strings, 1);
        Module1.IntVectorBuy(ints, 2);
        *(int*)((byte*)ints + 16) = (int)Module1.IntVectorFill(ints, Ints(ints), 2, Ints(ints));
        std.ac* stringEnd = Module1.StringVectorEnd(strings, (std.ac*)Module1.@new(8));
        std.ae* intBegin = Module1.IntVectorBegin(ints, (std.ae*)Module1.@new(8));
        std.ae* intEnd = Module1.IntVectorEnd(ints, (std.ae*)Module1.@new(8));
        // A fresh block from the mapped heap is all zero, so this iterator belongs to no vector.
        std.ae* unbound = (std.ae*)Module1.@new(8);

        // Each of these throws ArgumentException. The cases are: moving past an end, moving past
        // the last of 2 ints, moving before the first, using an iterator with no vector, measuring
        // between two vectors, and making an iterator past the end.
        Assert.Throws<ArgumentException>(() => Module1.AdvanceStringConstIterator(stringEnd, 1));
        Assert.Throws<ArgumentException>(() => Module1.AdvanceIntConstIterator(intBegin, 3));
        Assert.Throws<ArgumentException>(() => Module1.AdvanceIntConstIterator(intBegin, -1));
        Assert.Throws<ArgumentException>(() => Module1.AdvanceIntConstIterator(unbound, 0));
        Assert.Throws<ArgumentException>(() => Module1.IntIteratorDistance((std.ae*)stringEnd, intEnd));
        Assert.Throws<ArgumentException>(() => Module1.InitIntConstIterator(unbound, Ints(ints) + 3, (std._Container_base_aux*)ints));
        Assert.Equal(2, Module1.IntIteratorDistance(intEnd, intBegin));

        // Buying 0 returns false rather than throwing. 0x40000000 is past the maximum size and
        // throws ArgumentException. 0x3FFFFFFF passes the size check, but its 0xFFFFFFFC bytes
        // exceed the heap's whole range, so Crt.@new throws OutOfMemoryException.
        Assert.False(Module1.StringVectorBuy(strings, 0));
        Assert.Throws<ArgumentException>(() => Module1.StringVectorBuy(strings, 0x40000000));
        Assert.Throws<ArgumentException>(() => Module1.IntVectorBuy(ints, 0x40000000));
        Assert.Throws<OutOfMemoryException>(() => Module1.StringVectorBuy(strings, 0x3FFFFFFF));
    }
}

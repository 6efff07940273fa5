/*
 * Declares fixed-size value types that give managed code a name and a byte size for native C++
 * objects, plus two helpers that pass native copy and move operations on to Module1. None of the
 * structs has fields, so managed code can only take their addresses and pass them to native
 * routines, which read and write the offsets given in the summaries. StructLayout Size sets how
 * many bytes each instance takes, so a struct with a Size matches its native layout only if that
 * number is right. Types declared without a Size are empty C# structs of one byte, and only their
 * addresses carry meaning.
 */
namespace std
{
    /// <summary>
    /// Has no fields and no declared size, so an instance is only ever reached through a pointer
    /// that AssignFrom receives.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct PointerAssigner
    {
        /// <summary>
        /// Both pointers must address live native instances; all copying is done by
        /// Module1.AssignStringAllocator, so what is copied and whether source stays valid depend on
        /// that routine.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public unsafe static void AssignFrom(PointerAssigner* destination, PointerAssigner* source)
        {
            // Arguments pass through in destination, source order, so swapping them writes into
            // the source object instead. No null check or same-object check is made here, so both
            // cases reach Module1.AssignStringAllocator unchanged.
            Module1.AssignStringAllocator(destination, source);
        }
    }

    /// <summary>
    /// Takes the same shape as PointerAssigner, but its method calls the int allocator routine
    /// rather than the string one. Each method accepts only pointers to its own type, so the two
    /// cannot be swapped.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct PointerMover
    {
        /// <summary>
        /// Same order as AssignFrom: the first pointer receives and the second supplies. Whether
        /// source is left emptied or unchanged afterwards is decided only inside the called
        /// routine.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public unsafe static void MoveFrom(PointerMover* destination, PointerMover* source)
        {
            // Module1.AssignIntAllocator owns the transfer.
            Module1.AssignIntAllocator(destination, source);
        }
    }

    /// <summary>
    /// A vector of CStrings: +0 the address of its _Aux_cont, +4 the allocator of that, +8 the
    /// element allocator, +12 first, +16 last, +20 end of storage.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
    internal struct ag
    {
    }

    /// <summary>
    /// A vector of ints, laid out as ag.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
    internal struct ah
    {
    }

    /// <summary>
    /// The first words of ag, which DestroyStringVector takes; aj, ak and al likewise.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 12)]
    internal struct ai
    {
    }

    /// <summary>
    /// Twelve bytes, the same as ai, which is three 32-bit words.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 12)]
    internal struct aj
    {
    }

    /// <summary>
    /// Eight bytes, two 32-bit words, four fewer than ai and aj.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
    internal struct ak
    {
    }

    /// <summary>
    /// Eight bytes, the same size as ak.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
    internal struct al
    {
    }

    /// <summary>
    /// Has no Size, so C# gives it one byte and managed code can use only its address.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct an
    {
    }

    /// <summary>
    /// Holds the address of the container that owns it.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
    internal struct _Aux_cont
    {
    }

    /// <summary>
    /// Four bytes, the same size as _Aux_cont: one 32-bit word, which matches the 4-byte offsets
    /// used throughout this file.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
    internal struct _Container_base_aux
    {
    }

    /// <summary>
    /// One 32-bit word, the same size as the first word of each iterator below, which holds the
    /// container's _Aux_cont address.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
    internal struct _Iterator_base_aux
    {
    }

    /// <summary>
    /// A checked iterator, passed by value: +0 the container's _Aux_cont address, +4 the element's
    /// address; ac and ad over CStrings, ae and af over ints.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
    internal struct ac
    {
    }

    /// <summary>
    /// Eight bytes, laid out as ac: container address at +0 and element address at +4.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
    internal struct ad
    {
    }

    /// <summary>
    /// Eight bytes, with the same two-word layout as ac.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
    internal struct ae
    {
    }

    /// <summary>
    /// Eight bytes, with the same layout as ae.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
    internal struct af
    {
    }

    /// <summary>
    /// One 32-bit word, the same size as a CString or a handle slot in this file.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
    internal struct ap
    {
    }

    /// <summary>
    /// One 32-bit word, like ap.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
    internal struct aq
    {
    }

    /// <summary>
    /// One 32-bit word, like ap and aq.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
    internal struct ar
    {
    }

    /// <summary>
    /// One 32-bit word, the last of the four single-word types here.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
    internal struct at
    {
    }

    /// <summary>
    /// Has no size, so it cannot be laid out inside a sized struct here and is only reached by
    /// address.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct exception
    {
    }

    /// <summary>
    /// Has no Size; like an, only its address is meaningful to managed code.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct f
    {
    }

    /// <summary>
    /// An empty tag: it carries no data, and a routine that takes it selects its behaviour by the
    /// type alone, never by a value.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct _Nonscalar_ptr_iterator_tag
    {
    }

    /// <summary>
    /// An empty tag type, paired with _Nonscalar_ptr_iterator_tag above.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct _Scalar_ptr_iterator_tag
    {
    }

    /// <summary>
    /// An empty tag type that carries no state.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct _Range_checked_iterator_tag
    {
    }

    /// <summary>
    /// An empty tag; it is paired with _Different_checked_iterator_base_type_tag below.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct _Unchanged_checked_iterator_base_type_tag
    {
    }

    /// <summary>
    /// An empty tag; its counterpart is the Unchanged tag above.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct _Different_checked_iterator_base_type_tag
    {
    }

    /// <summary>
    /// As in the C++ standard library, an empty type that selects an overload for iterators
    /// allowing arbitrary jumps.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct random_access_iterator_tag
    {
    }

    /// <summary>
    /// The standard library tag for iterators that only step forward; it is empty like the others.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct forward_iterator_tag
    {
    }

    /// <summary>
    /// An empty tag, the last of the tag types in this namespace.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct _Undefined_move_tag
    {
    }
}

/// <summary>
/// Holds one untyped native pointer and declares nothing else, so the class does not set or read
/// the pointer itself.
/// </summary>
class WrapMatchEvaluator
{
    /// <summary>
    /// Protected, so only this class and its subclasses can reach it. It holds null until something
    /// assigns it, and nothing here checks its value before use.
    /// </summary>
    unsafe protected void* _param;
}

namespace b
{
    /// <summary>
    /// Holds the NativeHandleSlot of the start-up's failure message.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
    internal struct LanguageSupport
    {
    }

    /// <summary>
    /// Has no fields and no Size; its nested State enum is its only member.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct Progress
    {
        internal enum State
        {
            /// <summary>
            /// The only value; being first it is 0, which is also what any zero-initialised State
            /// field holds.
            /// </summary>
            NotStarted
        }
    }

    /// <summary>
    /// A reference type with no members.
    /// </summary>
    internal class ThisModule
    {
    }
}

namespace ATL
{
    /// <summary>
    /// A CString: the address of its characters; aa is the same string seen as its simple base.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
    internal struct g
    {
    }

    /// <summary>
    /// The same four bytes as g, so both hold exactly the one character address.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
    internal struct aa
    {
    }

    /// <summary>
    /// Four bytes, room for one pointer on this 32-bit layout.
    /// </summary>
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
    internal struct IAtlStringMgr
    {
    }
}

/// <summary>
/// One GCHandle in a 32-bit slot; so are the wrappers below.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
internal struct HandleSlot
{
}

/// <summary>
/// The same single slot as HandleSlot. LanguageSupport embeds one, which is why both are four
/// bytes.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
internal struct NativeHandleSlot
{
}

/// <summary>
/// One handle slot, per the note on HandleSlot, like every CM wrapper that follows.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
internal struct CMObject
{
}

/// <summary>
/// One four-byte handle slot.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
internal struct CMException
{
}

/// <summary>
/// One four-byte handle slot, the same size as CMException.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
internal struct CMArgumentException
{
}

/// <summary>
/// One four-byte handle slot.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
internal struct CMCapture
{
}

/// <summary>
/// One four-byte handle slot.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
internal struct CMCaptureCollection
{
}

/// <summary>
/// One four-byte handle slot.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
internal struct CMGroup
{
}

/// <summary>
/// One four-byte handle slot.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
internal struct CMGroupCollection
{
}

/// <summary>
/// One four-byte handle slot.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
internal struct CMMatch
{
}

/// <summary>
/// One four-byte handle slot.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
internal struct CMMatchCollection
{
}

/// <summary>
/// One four-byte handle slot, the last of the CM wrappers.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
internal struct CMRegex
{
}

/// <summary>
/// +0 the DLL flag, +4 the instance handle.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
internal struct PostDllMain
{
}

/// <summary>
/// Has no Size, unlike PostDllMain, so no offsets inside it are declared here.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct PostRawDllMain
{
}

/// <summary>
/// Four bytes, which is the instance handle stored at +4 in PostDllMain. The 4-byte flag plus this
/// 4-byte handle gives that struct its 8 bytes.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
internal struct HINSTANCE__
{
}

/// <summary>
/// Has no size and is only passed by address, as the Windows structure of that name is.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct _EXCEPTION_POINTERS
{
}

/// <summary>
/// Has no size, so it is only reached by address.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct _s__ThrowInfo
{
}

/// <summary>
/// Values run 0, 1 and 2 in declaration order, so a zero-filled state field reads as
/// __uninitialized.
/// </summary>
internal enum __enative_startup_state
{
    __uninitialized,
    /// <summary>
    /// Value 1. It is set while start-up is under way, so it is neither the zero default nor the
    /// finished value.
    /// </summary>
    __initializing,
    /// <summary>
    /// Value 2, the last state. Reordering the members would change every stored number.
    /// </summary>
    __initialized
}

namespace std
{
    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct PointerAssigner
    {
        /// <summary>
        /// Both pointers must address live native instances; all copying is done by Module1.ko, so
        /// what is copied and whether source stays valid depend on that routine.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public unsafe static void AssignFrom(PointerAssigner* destination, PointerAssigner* source)
        {
            Module1.ko(destination, source);
        }
    }

    [Microsoft.VisualC.DebugInfoInPDB]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct PointerMover
    {
        [System.Runtime.CompilerServices.SpecialName]
        public unsafe static void MoveFrom(PointerMover* destination, PointerMover* source)
        {
            // Module1.la owns the transfer.
            Module1.la(destination, source);
        }
    }
}

class WrapMatchEvaluator
{
    /// <summary>
    /// Opaque native parameter.
    /// </summary>
    unsafe protected void* _param;
}

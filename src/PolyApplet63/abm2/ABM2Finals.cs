namespace Peldador.PolyApplet63.abm2 {
    // Constants of the abm2 encoders and decoders
    internal static class ABM2Finals {
        // bit group modes (abm2StringGenerator.getString)
        internal const int ABM_PLUS = 1;
        internal const int ABM_MINUS = 2;
        internal const int ABM_ZERO = 3;

        // decoder responses: 1 real, 2 int, 3 and 4 the max/avg forms
        internal const int ABM2_DECODERPRELINEAR_RESPONSEIDD1 = 1;
        internal const int ABM2_DECODERPRELINEAR_RESPONSEIDD2 = 2;
        internal const int ABM2_DECODERPRELINEAR_RESPONSEIDD3 = 3;
        internal const int ABM2_DECODERPRELINEAR_RESPONSEIDD4 = 4;

        internal const char ABM2_COLON = ':';
        /// <summary>
        /// Result value that marks a failed decode.
        /// </summary>
        internal const double ABM2_FAILEDD = -99999.0;
        /// <summary>
        /// Bounds on N; WeightRule keeps weights below 1e9 only while N stays within the upper one.
        /// </summary>
        internal const int ABM2_NLOWERLIMIT = 1;
        internal const int ABM2_NUPPERLIMIT = 1000000;
    }
}

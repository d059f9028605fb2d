/*
 * Three parser modes: RAD, DEG and GRAD. RAD is the default value 0.
 */
namespace MathParser {

    public enum Mode { RAD, DEG, GRAD };

}

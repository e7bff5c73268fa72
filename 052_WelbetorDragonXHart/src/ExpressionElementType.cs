namespace Welbetor.DragonX.Hart
{
    /// <summary>
    /// Represents the types of Expression element.
    /// </summary>
    public enum ExpressionElementType
    {
        /// <summary>
        /// Unkown.
        /// </summary>
        Unknown,

        /// <summary>
        /// Logical not operation.
        /// </summary>
        Not,

        /// <summary>
        /// Arithmetic negation business.
        /// </summary>
        Neg,

        /// <summary>
        /// Bitwise negation business.
        /// </summary>
        Bneg,

        /// <summary>
        /// Addition operation.
        /// </summary>
        Add,

        /// <summary>
        /// Subtraction operation.
        /// </summary>
        Sub,

        /// <summary>
        /// Multiplication business.
        /// </summary>
        Mul,

        /// <summary>
        /// Division operation.
        /// </summary>
        Div,

        /// <summary>
        /// Remainder after division operation.       
        /// </summary>
        Mod,

        /// <summary>
        /// Shift left operation.
        /// </summary>
        LShift,

        /// <summary>
        /// Shift right operation.
        /// </summary>
        RShift,

        /// <summary>
        /// Bitwise AND operator.
        /// </summary>
        And,

        /// <summary>
        /// OR operation.
        /// </summary>
        Or,

        /// <summary>
        /// XOr operation.
        /// </summary>
        Xor,

        /// <summary>
        /// Conditional AND operation.
        /// </summary>
        LAnd,

        /// <summary>
        /// Conditional OR business.
        /// </summary>
        LOr,

        /// <summary>
        /// Comparison = less relationship.
        /// </summary>
        Lt,

        /// <summary>
        /// Comparison = Big relation.
        /// </summary>
        Gt,

        /// <summary>
        /// Comparison = relationship determine below.
        /// </summary>
        Le,

        /// <summary>
        /// Comparison = relationship determine above.
        /// </summary>
        Ge,

        /// <summary>
        /// Comparison = relation.
        /// </summary>
        Eq,

        /// <summary>
        /// Comparison = relation unequal.
        /// </summary>
        NEq,

        /// <summary>
        /// Integer.
        /// </summary>
        Intcst,

        /// <summary>
        /// Floating-point.
        /// </summary>
        Fpcst,

        /// <summary>
        /// Variable ID.
        /// </summary>
        VarId,

        /// <summary>
        /// Reference to the maximum value.
        /// </summary>
        Maxval,

        /// <summary>
        /// Reference to the minimum value.
        /// </summary>
        Minval,

        /// <summary>
        /// Reference to the variable value.
        /// </summary>
        Varref,

        /// <summary>
        /// Reference to the maximum value.
        /// </summary>
        Maxref,

        /// <summary>
        /// Reference to the minimum value.
        /// </summary>
        Minref,

        /// <summary>
        /// Reference to the block
        /// </summary>
        Block,

        /// <summary>
        /// Block ID.
        /// </summary>
        Blockid,

        /// <summary>
        /// Reference to the value item.
        /// </summary>
        Blockref,

        /// <summary>
        /// Character string.
        /// </summary>
        Strconst,

        /// <summary>
        /// Reference to system enum.
        /// </summary>
        Sysenum,

        /// <summary>
        /// COUNT reference item.
        /// </summary>
        Countref,

        /// <summary>
        /// CAPACITY reference item.
        /// </summary>
        Capacityref,

        /// <summary>
        /// FIRST reference item.
        /// </summary>
        Firstref,

        /// <summary>
        /// LAST reference item.
        /// </summary>
        Lastref,

        /// <summary>
        /// Reference to the default value.
        /// </summary>
        Dflt_valref,

        /// <summary>
        /// View minimum value reference item.
        /// </summary>
        View_minref,

        /// <summary>
        /// View max value reference item.
        /// </summary>
        View_maxref,

        /// <summary>
        /// Reference of enumerated described in the enumerated type.
        /// </summary>
        EnumDescs
    }
}

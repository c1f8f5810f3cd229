/*
 * Gives each Lisp data kind an explicit short code for XRecord entries; the codes are set by hand
 * and do not follow declaration order.
 */
using System;

namespace AcObjectExtensions
{
    public enum LispDataTypeXRecord : short
    {
        T_atom = 5021,
        Nil = 5019,
        ListBegin = 5016,
        ListEnd = 5017,
        DottedPair = 5018,
        Int16 = 5003, 
        Text = 1000,
        Double = 1040,
        Int32 = 1070,
        ObjetcId = 1005,
        Point2D = 1010,
        Point3D = 1011,
        LayerName = 1003,
        String = 1
    }
}

// Stand-in for the parameter part of the Revit 2009/2010 API (Autodesk.Revit.Parameters, and
// Parameter, Definition and ParameterSet in Autodesk.Revit). Revit is a host program and is not
// rebuilt: a parameter here simply holds the value the host gave it.
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.Revit.Parameters;

namespace Autodesk.Revit.Parameters
{
    /// <summary>
    /// The built-in parameters the add-ins read. Integer codes as the add-ins use them:
    /// BOUNDARY_PARAM 0 point, 1 line, 2 surface; displacement and rotation 0 fixed, 1 free,
    /// 2 prescribed; STRUCTURAL_REBAR_COVERTYPE_LOCATION_PARAM 6 "not for analysis";
    /// WALL_STRUCTURAL_SIGNIFICANT 0 non-bearing.
    /// </summary>
    public enum BuiltInParameter
    {
        /// <summary>
        /// INVALID is -1 as in Revit, but the members after it count up from 0 in this stub, while
        /// Revit gives each built-in parameter its own fixed code, so the integer values match
        /// Revit's only for INVALID.
        /// </summary>
        INVALID = -1,
        WALL_STRUCTURAL_SIGNIFICANT,
        BOUNDARY_PARAM,
        BOUNDARY_CONDITONS_DISPLACEMENT_X,
        BOUNDARY_CONDITONS_DISPLACEMENT_Y,
        BOUNDARY_CONDITONS_DISPLACEMENT_Z,
        BOUNDARY_CONDITONS_ROTATION_X,
        BOUNDARY_CONDITONS_ROTATION_Y,
        BOUNDARY_CONDITONS_ROTATION_Z,
        BOUNDARY_CONDITONS_DISP_VAL_X,
        BOUNDARY_CONDITONS_DISP_VAL_Y,
        BOUNDARY_CONDITONS_DISP_VAL_Z,
        BOUNDARY_CONDITONS_ROT_VAL_X,
        BOUNDARY_CONDITONS_ROT_VAL_Y,
        BOUNDARY_CONDITONS_ROT_VAL_Z,
        BOUNDING_BOX_ALIGNMENT_USER_INPUT,
        HORIZONTAL_ALIGNMENT,
        FOOTING_MATERIAL,
        FOUNDATION_THICKNESS,
        START_END_RELEASE_HOR_RIGID_X,
        START_END_RELEASE_HOR_RIGID_Y,
        START_END_RELEASE_HOR_RIGID_ROT_X,
        START_END_RELEASE_HOR_RIGID_ROT_Y,
        START_END_RELEASE_VER_RIGID_X,
        START_END_RELEASE_VER_RIGID_Y,
        START_END_RELEASE_VER_RIGID_Z,
        START_END_RELEASE_VER_RIGID_ROT_X,
        START_END_RELEASE_VER_RIGID_ROT_Y,
        START_END_RELEASE_VER_RIGID_ROT_Z,
        START_END_RELEASE_TRUSS_X,
        START_END_RELEASE_TRUSS_Y,
        START_END_RELEASE_TRUSS_Z,
        START_END_RELEASE_TRUSS_ROT_X,
        START_END_RELEASE_TRUSS_ROT_Y,
        START_END_RELEASE_TRUSS_ROT_Z,
        STRUCTURAL_FOUNDATION_LENGTH,
        STRUCTURAL_FOUNDATION_WIDTH,
        STRUCTURAL_MATERIAL_PARAM,
        STRUCTURAL_MATERIAL_TYPE,
        STRUCTURAL_REBAR_COVERTYPE_LOCATION_PARAM,
        STRUCTURAL_ROTATION
    }

    public enum ParameterType
    {
        Invalid = 0,
        Integer,
        Number,
        Length,
        Angle,
        Text,
        Material
    }
}

namespace Autodesk.Revit
{
    public class Definition
    {
        private readonly string name;
        private readonly ParameterType parameterType;

        public Definition(string name, ParameterType parameterType)
        {
            this.name = name;
            this.parameterType = parameterType;
        }

        public string Name
        {
            get { return name; }
        }

        public ParameterType ParameterType
        {
            get { return parameterType; }
        }
    }

    /// <summary>
    /// A value of an element: an integer, a double (feet, radians) or an ElementId.
    /// </summary>
    public class Parameter
    {
        private readonly Definition definition;
        private readonly BuiltInParameter builtInParameter;
        private readonly object value;

        public Parameter(BuiltInParameter builtInParameter, object value)
        {
            // In this stub a built-in parameter is named after its enum member and always has
            // ParameterType.Invalid, whereas Revit gives it its display name and its real type.
            this.definition = new Definition(builtInParameter.ToString(), ParameterType.Invalid);
            this.builtInParameter = builtInParameter;
            this.value = value;
        }

        public Parameter(string name, ParameterType parameterType, object value)
        {
            this.definition = new Definition(name, parameterType);
            this.builtInParameter = BuiltInParameter.INVALID;
            this.value = value;
        }

        public Definition Definition
        {
            get { return definition; }
        }

        internal BuiltInParameter BuiltInParameter
        {
            get { return builtInParameter; }
        }

        public int AsInteger()
        {
            return Convert.ToInt32(value);
        }

        public double AsDouble()
        {
            return Convert.ToDouble(value);
        }

        public ElementId AsElementId()
        {
            return (ElementId)value;
        }
    }

    public class ParameterSet : IEnumerable
    {
        private readonly List<Parameter> parameters = new List<Parameter>();

        public int Size
        {
            get { return parameters.Count; }
        }

        public void Insert(Parameter parameter)
        {
            parameters.Add(parameter);
        }

        internal Parameter Find(Predicate<Parameter> match)
        {
            return parameters.Find(match);
        }

        public IEnumerator GetEnumerator()
        {
            return parameters.GetEnumerator();
        }
    }
}

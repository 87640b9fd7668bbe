// Stand-in for the document part of the Revit 2009/2010 API (namespaces Autodesk.Revit,
// Autodesk.Revit.Collections and Autodesk.Revit.Creation). Revit is a host program and is not
// rebuilt: a Document is an in-memory list of elements that a host fills; its categories,
// material lookup, element filters and selection work on that list.
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.Revit.Parameters;

namespace Autodesk.Revit
{
    /// <summary>
    /// Built-in categories have negative ids, as in Revit; the values are those of their ids.
    /// </summary>
    public enum BuiltInCategory
    {
        OST_Walls = -2000011,
        OST_Floors = -2000032,
        OST_StructuralColumns = -2001330,
        OST_StructuralFraming = -2001320,
        OST_StructuralFoundation = -2001300,
        OST_BoundaryConditions = -2001400
    }

    public struct ElementId
    {
        public int Value;

        public ElementId(int value)
        {
            Value = value;
        }
    }

    public class Category
    {
        private readonly ElementId id;
        private readonly string name;
        private Elements.Material material;

        public Category(ElementId id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public ElementId Id
        {
            get { return id; }
        }

        public string Name
        {
            get { return name; }
        }

        public Elements.Material Material
        {
            get { return material; }
            set { material = value; }
        }
    }

    public class Categories
    {
        private readonly Dictionary<BuiltInCategory, Category> categories = new Dictionary<BuiltInCategory, Category>();

        internal Categories()
        {
            Add(BuiltInCategory.OST_Walls, "Walls");
            Add(BuiltInCategory.OST_Floors, "Floors");
            Add(BuiltInCategory.OST_StructuralColumns, "Structural Columns");
            Add(BuiltInCategory.OST_StructuralFraming, "Structural Framing");
            Add(BuiltInCategory.OST_StructuralFoundation, "Structural Foundations");
            Add(BuiltInCategory.OST_BoundaryConditions, "Boundary Conditions");
        }

        private void Add(BuiltInCategory builtInCategory, string name)
        {
            categories.Add(builtInCategory, new Category(new ElementId((int)builtInCategory), name));
        }

        /// <summary>
        /// Only the six categories added in the constructor are held here, so any other built-in
        /// category throws KeyNotFoundException, whereas Revit's category list covers all of its
        /// built-in categories.
        /// </summary>
        public Category this[BuiltInCategory builtInCategory]
        {
            get { return categories[builtInCategory]; }
        }
    }

    /// <summary>
    /// The document's materials, found by id.
    /// </summary>
    public class Materials
    {
        private readonly Document document;

        internal Materials(Document document)
        {
            this.document = document;
        }

        public Elements.Material this[ElementId id]
        {
            get { return document.get_Element(ref id) as Elements.Material; }
        }
    }

    public class Settings
    {
        private readonly Categories categories = new Categories();
        private readonly Materials materials;

        internal Settings(Document document)
        {
            materials = new Materials(document);
        }

        public Categories Categories
        {
            get { return categories; }
        }

        public Materials Materials
        {
            get { return materials; }
        }
    }

    public class Element
    {
        private ElementId id = new ElementId(-1);
        private Document document;
        private string name;
        private Category category;
        private Symbol objectType;
        private Location location;
        private Structural.AnalyticalModel analyticalModel;
        private Geometry.Element geometry;
        private readonly ParameterSet parameters = new ParameterSet();

        public Element(string name)
        {
            this.name = name;
        }

        public ElementId Id
        {
            get { return id; }
        }

        /// <summary>
        /// Here the unique id is the document title, a dash and the id value, for example
        /// "Model-3", and it throws while the element has no document; Revit gives each element a
        /// stable unique string that is not built from the document title.
        /// </summary>
        public string UniqueId
        {
            get { return document.Title + "-" + id.Value.ToString(); }
        }

        public Document Document
        {
            get { return document; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public Category Category
        {
            get { return category; }
            set { category = value; }
        }

        /// <summary>
        /// The element's type.
        /// </summary>
        public Symbol ObjectType
        {
            get { return objectType; }
            set { objectType = value; }
        }

        public Location Location
        {
            get { return location; }
            set { location = value; }
        }

        public Structural.AnalyticalModel AnalyticalModel
        {
            get { return analyticalModel; }
            set { analyticalModel = value; }
        }

        public ParameterSet Parameters
        {
            get { return parameters; }
        }

        /// <summary>
        /// Null when the element has no such parameter.
        /// </summary>
        public Parameter get_Parameter(BuiltInParameter builtInParameter)
        {
            return parameters.Find(delegate(Parameter p) { return p.BuiltInParameter == builtInParameter; });
        }

        public Parameter get_Parameter(string name)
        {
            return parameters.Find(delegate(Parameter p) { return p.Definition.Name == name; });
        }

        /// <summary>
        /// The options are ignored here and the geometry given to SetGeometry is returned as it is,
        /// whereas Revit builds an element's geometry according to the options passed in.
        /// </summary>
        public Geometry.Element get_Geometry(Geometry.Options options)
        {
            return geometry;
        }

        public void SetGeometry(Geometry.Element geometry)
        {
            this.geometry = geometry;
        }

        internal void AddTo(Document document, ElementId id)
        {
            this.document = document;
            this.id = id;
        }
    }

    /// <summary>
    /// An element type.
    /// </summary>
    public class Symbol : Element
    {
        public Symbol(string name)
            : base(name)
        {
        }
    }

    public class Location
    {
    }

    public class LocationPoint : Location
    {
        private readonly Geometry.XYZ point;
        private readonly double rotation;

        public LocationPoint(Geometry.XYZ point, double rotation)
        {
            this.point = point;
            this.rotation = rotation;
        }

        public Geometry.XYZ Point
        {
            get { return point; }
        }

        public double Rotation
        {
            get { return rotation; }
        }
    }

    public class ElementSet : IEnumerable
    {
        private readonly List<Element> elements = new List<Element>();

        public int Size
        {
            get { return elements.Count; }
        }

        public bool Insert(Element element)
        {
            if (elements.Contains(element))
                return false;
            elements.Add(element);
            return true;
        }

        public void Clear()
        {
            elements.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return elements.GetEnumerator();
        }
    }

    public class ElementIterator : IEnumerator
    {
        private readonly IEnumerator elements;

        internal ElementIterator(IEnumerable elements)
        {
            this.elements = elements.GetEnumerator();
        }

        public object Current
        {
            get { return elements.Current; }
        }

        public bool MoveNext()
        {
            return elements.MoveNext();
        }

        public void Reset()
        {
            elements.Reset();
        }
    }

    public class Selection
    {
        private readonly ElementSet elements = new ElementSet();

        public ElementSet Elements
        {
            get { return elements; }
        }
    }

    public abstract class Filter
    {
        internal abstract bool Accepts(Element element);
    }

    public class TypeFilter : Filter
    {
        private readonly Type type;

        internal TypeFilter(Type type)
        {
            this.type = type;
        }

        internal override bool Accepts(Element element)
        {
            return type.IsInstanceOfType(element);
        }
    }

    public class LogicOrFilter : Filter
    {
        private readonly Filter first;
        private readonly Filter second;

        internal LogicOrFilter(Filter first, Filter second)
        {
            this.first = first;
            this.second = second;
        }

        internal override bool Accepts(Element element)
        {
            return first.Accepts(element) || second.Accepts(element);
        }
    }

    public class Document
    {
        private readonly string title;
        private readonly Settings settings;
        private readonly Selection selection = new Selection();
        private readonly List<Element> elements = new List<Element>();
        private readonly List<Element> shownElements = new List<Element>();

        public Document(string title)
        {
            this.title = title;
            settings = new Settings(this);
        }

        public string Title
        {
            get { return title; }
        }

        public Settings Settings
        {
            get { return settings; }
        }

        public Selection Selection
        {
            get { return selection; }
        }

        public ElementIterator Elements
        {
            get { return new ElementIterator(elements); }
        }

        /// <summary>
        /// The elements ShowElements was asked to show, in order.
        /// </summary>
        public List<Element> ShownElements
        {
            get { return shownElements; }
        }

        /// <summary>
        /// Adds an element to the document and gives it the next id.
        /// </summary>
        public ElementId Add(Element element)
        {
            ElementId id = new ElementId(elements.Count + 1);
            element.AddTo(this, id);
            elements.Add(element);
            return id;
        }

        /// <summary>
        /// Adds the elements the filter accepts to the list and returns how many it added.
        /// </summary>
        public int get_Elements(Filter filter, List<Element> result)
        {
            int count = 0;
            foreach (Element element in elements)
            {
                if (filter.Accepts(element))
                {
                    result.Add(element);
                    count++;
                }
            }
            return count;
        }

        public Element get_Element(ref ElementId id)
        {
            int value = id.Value;
            return elements.Find(delegate(Element e) { return e.Id.Value == value; });
        }

        /// <summary>
        /// Here the element is only appended to ShownElements, and a missing id throws
        /// ArgumentException; Revit instead brings the element into view on screen.
        /// </summary>
        public void ShowElements(ref ElementId id)
        {
            Element element = get_Element(ref id);
            if (null == element)
                throw new ArgumentException("No element with id " + id.Value.ToString());
            shownElements.Add(element);
        }
    }

    public class Application
    {
        private readonly Creation.Application create = new Creation.Application();
        private Document activeDocument;

        public Application(Document activeDocument)
        {
            this.activeDocument = activeDocument;
        }

        public Document ActiveDocument
        {
            get { return activeDocument; }
            set { activeDocument = value; }
        }

        public Creation.Application Create
        {
            get { return create; }
        }
    }
}

namespace Autodesk.Revit.Creation
{
    /// <summary>
    /// The factory behind Application.Create.
    /// </summary>
    public class Application
    {
        private readonly Filter filter = new Filter();

        public Filter Filter
        {
            get { return filter; }
        }
    }

    public class Filter
    {
        public Autodesk.Revit.TypeFilter NewTypeFilter(Type type)
        {
            return new Autodesk.Revit.TypeFilter(type);
        }

        public Autodesk.Revit.LogicOrFilter NewLogicOrFilter(Autodesk.Revit.Filter first, Autodesk.Revit.Filter second)
        {
            return new Autodesk.Revit.LogicOrFilter(first, second);
        }
    }
}

namespace Autodesk.Revit.Collections
{
    public class Array : IEnumerable
    {
        private readonly List<object> items = new List<object>();

        public int Size
        {
            get { return items.Count; }
        }

        public void Append(object item)
        {
            items.Add(item);
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}

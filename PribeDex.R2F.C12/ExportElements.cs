/*
 * Gathers the structural elements of the active Revit document as typed lists: walls, floors,
 * continuous footings, boundary conditions, beams, columns and isolated footings. Each list
 * property first reads the first flag in its kind's Options on an ExportSettings object made once
 * in the constructor, and returns an empty list when that flag is false. When the flag is true and
 * the user has selected anything, only the selected elements of that kind are returned. Otherwise
 * a private helper builds a new FilteredElementCollector over the whole document. Nothing is
 * cached, so every property read queries the selection or the document again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using PribeDex.R2F.Common;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PribeDex.R2F.C12
{
    public class ExportElements
    {
        /// <summary>
        /// Created once per instance; its per-kind Options flags decide which properties return
        /// anything.
        /// </summary>
        ExportSettings settings;
        /// <summary>
        /// Supplies the active document and its current selection each time a property is read.
        /// </summary>
        UIApplication application;
        public ExportElements(UIApplication application)
        {
            this.settings = new ExportSettings();
            this.application = application;
        }
        /// <summary>
        /// Example: with the flag on and a selection of two walls and a floor, this returns the two
        /// walls. With only the floor selected it returns an empty list rather than all walls,
        /// because any non-empty selection replaces the document-wide search.
        /// </summary>
        public List<Wall> Walls
        {
            get
            {
                var result = new List<Wall>();
                if (settings.Settings.Wall.Options[0])
                {
                    if (application.ActiveUIDocument.Selection.Elements.Size > 0)
                    {
                        // The is-check runs before the as-cast, so no nulls enter the list.
                        result = application.ActiveUIDocument.Selection.Elements.Cast<Element>()
                            .Where(item => item is Wall).Select(item => item as Wall).ToList();
                        return result;
                    }
                    // The collector is limited to the Wall class, so the as-cast yields no nulls
                    // here.
                    result = WallFilter().Cast<Element>().Select(item => item as Wall).ToList();
                }
                return result;
            }
        }
        /// <summary>
        /// Same rule as Walls: the flag gates the list, and any selection replaces the
        /// document-wide collector.
        /// </summary>
        public List<Floor> Floors
        {
            get
            {
                var result = new List<Floor>();
                if (settings.Settings.Floor.Options[0])
                {
                    if (application.ActiveUIDocument.Selection.Elements.Size > 0)
                    {
                        result = application.ActiveUIDocument.Selection.Elements.Cast<Element>()
                            .Where(item => item is Floor).Select(item => item as Floor).ToList();
                        return result;
                    }
                    result = FloorFilter().Cast<Element>().Select(item => item as Floor).ToList();
                }
                return result;
            }
        }
        /// <summary>
        /// Same selection-or-document rule as Walls, for ContFooting elements collected by class.
        /// </summary>
        public List<ContFooting> ContinuousFootings
        {
            get
            {
                var result = new List<ContFooting>();
                if (settings.Settings.ContinuousFooting.Options[0])
                {
                    if (application.ActiveUIDocument.Selection.Elements.Size > 0)
                    {
                        result = application.ActiveUIDocument.Selection.Elements.Cast<Element>()
                            .Where(item => item is ContFooting).Select(item => item as ContFooting).ToList();
                        return result;
                    }
                    result = ContinuousFootingFilter().Cast<Element>().Select(item => item as ContFooting).ToList();
                }
                return result;
            }
        }
        /// <summary>
        /// Same rule for BoundaryConditions elements; with the flag off the list is empty even when
        /// such elements are selected.
        /// </summary>
        public List<BoundaryConditions> BoundaryConditions
        {
            get
            {
                var result = new List<BoundaryConditions>();
                if (settings.Settings.BoundaryCondition.Options[0])
                {
                    if (application.ActiveUIDocument.Selection.Elements.Size > 0)
                    {
                        result = application.ActiveUIDocument.Selection.Elements.Cast<Element>()
                            .Where(item => item is BoundaryConditions).Select(item => item as BoundaryConditions).ToList();
                        return result;
                    }
                    result = BoundaryConditionsFilter().Cast<Element>().Select(item => item as BoundaryConditions).ToList();
                }
                return result;
            }
        }
        /// <summary>
        /// Beams are family instances in the structural framing category. From a selection, each
        /// element's category name is compared with the framing category's name. From the document,
        /// a category filter is used.
        /// </summary>
        public List<FamilyInstance> Beams
        {
            get
            {
                var result = new List<FamilyInstance>();
                if (settings.Settings.Beam.Options[0])
                {
                    if (application.ActiveUIDocument.Selection.Elements.Size > 0)
                    {
                        // Looked up in the document's categories so its name can be compared with
                        // each selected element's category.
                        var categoryBeam = application.ActiveUIDocument.Document.Settings.Categories.get_Item(BuiltInCategory.OST_StructuralFraming);
                        result = application.ActiveUIDocument.Selection.Elements.Cast<Element>()
                            .Where(item => item is FamilyInstance && item.Category.Name == categoryBeam.Name)
                            .Select(item => item as FamilyInstance).ToList();
                        return result;
                    }
                    // A category filter also yields family types of that category, not just placed
                    // instances, so the Where keeps only FamilyInstance elements.
                    result = BeamFilter().Cast<Element>().Where(item => item is FamilyInstance)
                            .Select(item => item as FamilyInstance).ToList();
                }
                return result;
            }
        }
        /// <summary>
        /// Same as Beams, using the structural columns category.
        /// </summary>
        public List<FamilyInstance> Columns
        {
            get
            {
                var result = new List<FamilyInstance>();
                if (settings.Settings.Column.Options[0])
                {
                    if (application.ActiveUIDocument.Selection.Elements.Size > 0)
                    {
                        var categoryColumn = application.ActiveUIDocument.Document.Settings.Categories.get_Item(BuiltInCategory.OST_StructuralColumns);
                        result = application.ActiveUIDocument.Selection.Elements.Cast<Element>()
                            .Where(item => item is FamilyInstance && item.Category.Name == categoryColumn.Name)
                            .Select(item => item as FamilyInstance).ToList();
                        return result;
                    }

                    result = ColumnFilter().Cast<Element>().Where(item => item is FamilyInstance)
                            .Select(item => item as FamilyInstance).ToList();
                }
                return result;
            }
        }
        /// <summary>
        /// Same as Beams, using the structural foundation category; only FamilyInstance elements
        /// are kept, so elements of this category that are not family instances are left out.
        /// </summary>
        public List<FamilyInstance> IsolatedFootings
        {
            get
            {
                var result = new List<FamilyInstance>();
                if (settings.Settings.IsolatedFooting.Options[0])
                {
                    if (application.ActiveUIDocument.Selection.Elements.Size > 0)
                    {
                        var categoryFoundation = application.ActiveUIDocument.Document.Settings.Categories.get_Item(BuiltInCategory.OST_StructuralFoundation);
                        result = application.ActiveUIDocument.Selection.Elements.Cast<Element>()
                            .Where(item => item is FamilyInstance && item.Category.Name == categoryFoundation.Name)
                            .Select(item => item as FamilyInstance).ToList();
                        return result;
                    }
                    result = IsolatedFootingFilter().Cast<Element>().Where(item => item is FamilyInstance)
                            .Select(item => item as FamilyInstance).ToList();
                }
                return result;
            }
        }

        /// <summary>
        /// Each helper returns a new collector with one class or category filter applied; elements
        /// are fetched only when the calling property enumerates it.
        /// </summary>
        FilteredElementCollector WallFilter()
        {
            FilteredElementCollector result = new FilteredElementCollector(application.ActiveUIDocument.Document);
            result.OfClass(typeof(Wall));
            return result;
        }
        FilteredElementCollector FloorFilter()
        {
            FilteredElementCollector result = new FilteredElementCollector(application.ActiveUIDocument.Document);
            result.OfClass(typeof(Floor));
            return result;
        }
        FilteredElementCollector ContinuousFootingFilter()
        {
            var result = new FilteredElementCollector(application.ActiveUIDocument.Document);
            result.OfClass(typeof(ContFooting));
            return result;
        }
        FilteredElementCollector BoundaryConditionsFilter()
        {
            var result = new FilteredElementCollector(application.ActiveUIDocument.Document);
            result.OfClass(typeof(BoundaryConditions));
            return result;
        }
        /// <summary>
        /// These use category filters, not class filters, because beams, columns and isolated
        /// footings share the FamilyInstance class and differ only by category.
        /// </summary>
        FilteredElementCollector BeamFilter()
        {
            var result = new FilteredElementCollector(application.ActiveUIDocument.Document);
            result.OfCategory(BuiltInCategory.OST_StructuralFraming);
            return result;
        }
        FilteredElementCollector ColumnFilter()
        {
            var result = new FilteredElementCollector(application.ActiveUIDocument.Document);
            result.OfCategory(BuiltInCategory.OST_StructuralColumns);
            return result;
        }
        FilteredElementCollector IsolatedFootingFilter()
        {
            var result = new FilteredElementCollector(application.ActiveUIDocument.Document);
            result.OfCategory(BuiltInCategory.OST_StructuralFoundation);
            return result;
        }
    }
}

/*
 * Builds an Infragistics base hierarchy from a HierarchyDto under the given dimension, copying its
 * names, default member and all member, and always marking it as an attribute hierarchy.
 */
using Infragistics.Olap;
using Infragistics.Olap.Data;
using Insurer.Analytics.ServiceReferences.SchemaManagerService;

namespace Insurer.Analytics.DataProvider.Model
{
    public class Hierarchy : Infragistics.Olap.Data.Base.Hierarchy
    {
        public Hierarchy(HierarchyDto hierarchyDto, IDimension parent): base( hierarchyDto.Name, hierarchyDto.UniqueName, hierarchyDto.Caption, hierarchyDto.Description,hierarchyDto.DefaultMember,hierarchyDto.AllMember, parent,string.Empty,HierarchyOrigin.AttributeHierarchy)
        {
        }
    }
}

/*
 * Adapts the Infragistics OLAP base member so it can be built from a schema service DTO or from
 * raw values, and renders itself as a braced query set expression. Render switches between the
 * member's unique name and a DrilldownLevel call on its level name, based on the inherited Members
 * collection.
 */
using Infragistics.Olap.Data;
using Insurer.Analytics.ServiceReferences.SchemaManagerService;
using System.Text;

namespace Insurer.Analytics.DataProvider.Model
{
    public class Member : Infragistics.Olap.Data.Base.Member, IQueryRenderer
    {
        /// <summary>
        /// Copies each DTO field, in the base constructor's positional order, and passes the given
        /// Level as the parent level.
        /// </summary>
        public Member(Level parent, MemberDto memberDto)
            : base(memberDto.Name,
                   memberDto.UniqueName,
                   memberDto.Caption, 
                   memberDto.ParentUniqueName,
                   memberDto.LevelName,
                   memberDto.LevelDepth,
                   parent,
                   memberDto.ChildCount,
                   memberDto.DrilledDown,
                   memberDto.ParentSameAsPrevious,
                   memberDto.IsTotal)
        {
        }
        public Member(string name, string uniqueName, string caption, string parentUniqueName, string levelName, int levelDepth, ILevel parentLevel, int childCount, bool drilledDown, bool parentSameAsPrevious, bool isTotal)
            : base(name, uniqueName, caption, parentUniqueName, levelName, levelDepth, parentLevel, childCount, drilledDown, parentSameAsPrevious, isTotal)
        {
        }
        
        public string Render()
        {
            StringBuilder queryString = new StringBuilder();
            
            queryString.Append("{");
            
            // With no level name or an empty Members collection, the unique name is used alone,
            // e.g. "[Region].[North]" yields "{[Region].[North]}".
            if (LevelName == null || Members.Count == 0)
            {
                queryString.Append(UniqueName);
            }
            else
            {
                // Otherwise the output is "{DrilldownLevel(" + LevelName + ")}", with LevelName
                // inserted exactly as stored.
                queryString.Append("DrilldownLevel");
                queryString.Append("(");
                queryString.Append(LevelName);
                queryString.Append(")");
              
            }
            queryString.Append("}");
            
            return queryString.ToString();
        }
    }
}

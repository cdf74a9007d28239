/*
 * Represents one node of an item group tree, implementing the library's ITreeNode interface over
 * itself: id, code, display text in data, a parent link, an attribute object and a list of
 * children.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.Tree;

namespace TalraVia.DTO.ItemGroup
{
   public class ItemGroupTreeDTO : ITreeNode<ItemGroupTreeDTO>
   {
      #region generated properties
      private int id;
      private string code;
      private string Data;
      private ItemGroupTreeDTO parent;
      private ItemGroupTreeAttributeDTO Attr;
      /// <summary>
      /// Parent and children are separate references, so attaching a node means setting both sides.
      /// The children list is null until assigned.
      /// </summary>
      private IList<ItemGroupTreeDTO> Children;
      public virtual int Id
      {
         get { return id; }
         set { id = value; }
      }
      public virtual string Code
      {
         get { return code; }
         set { code = value; }
      }
      public virtual string data
      {
         get { return Data; }
         set { Data = value; }
      }
      public virtual ItemGroupTreeDTO Parent
      {
         get { return parent; }
         set { parent = value; }
      }
      public virtual ItemGroupTreeAttributeDTO attr
      {
         get { return Attr; }
         set { Attr = value; }
      }
      public virtual IList<ItemGroupTreeDTO> children
      {
         get { return Children; }
         set { Children = value; }
      }
      #endregion
   }
}

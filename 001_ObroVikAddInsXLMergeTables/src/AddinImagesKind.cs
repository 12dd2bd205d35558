/*
 * Lists the add-in's image kinds in declaration order, with no explicit values.
 */
using System.Windows.Forms;
using System.Resources;

namespace ObroVik.AddIns.XLMergeTables {
  internal enum AddinImagesKind
  {
      Help,
      Info,
      Mail,
      Key,
      HelpBigOrange,
      HelpSmallOrange,
      TipSmallGray,
      TipSmallOrange,
      Update,
      Equal,
      Grip,
      Informer
  }
}

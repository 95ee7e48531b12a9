/*
 * Loads images and icons embedded as manifest resources, returning null instead of throwing when
 * the resource is missing or can't be read as an image or icon. The overloads that take a short
 * name look it up in the namespace of the given type, inside that type's assembly. GetImage(Type,
 * string) takes the complete resource name as given.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;

namespace Quaretix.Utils
{
   public class ResourceHelper
   {
      public static Image GetImage(object obj, string name)
      {
         Image img = null;
         Assembly assembly = obj.GetType().Assembly;
         // The resource name is the type's namespace plus the name: type "A.B.Form1" with
         // "logo.png" gives "A.B.logo.png". If the full name has no dot, LastIndexOf gives -1 and
         // Substring throws before the try.
         string fullname = obj.GetType().FullName.Substring(0, obj.GetType().FullName.LastIndexOf('.')) + "." + name;
         Stream imgStream = assembly.GetManifestResourceStream(fullname);
         try
         {
            img = new Bitmap(imgStream);
         }
         catch
         {
            img = null;
         }
         return img;
      }

      public static Image GetImage(Type objType, string fullName)
      {
         Image img = null;
         Assembly assembly = objType.Assembly;
         Stream imgStream = assembly.GetManifestResourceStream(fullName);
         try
         {
            img = new Bitmap(imgStream);
         }
         catch
         {
            img = null;
         }
         return img;
      }

      public static Icon GetIcon(object obj, string name)
      {
         Icon img = null;
         Assembly assembly = obj.GetType().Assembly;
         string fullname = obj.GetType().FullName.Substring(0, obj.GetType().FullName.LastIndexOf('.')) + "." + name;
         Stream imgStream = assembly.GetManifestResourceStream(fullname);
         try
         {
            img = new Icon(imgStream);
         }
         catch
         {
            img = null;
         }
         
         return img;
      }

      public static Icon GetIcon(Type type, string name)
      {
         Icon img = null;
         Assembly assembly = type.Assembly;
         string fullname = type.FullName.Substring(0, type.FullName.LastIndexOf('.')) + "." + name;
         Stream imgStream = assembly.GetManifestResourceStream(fullname);
         try
         {
            img = new Icon(imgStream);
         }
         catch
         {
            img = null;
         }
         return img;
      }
   }
}

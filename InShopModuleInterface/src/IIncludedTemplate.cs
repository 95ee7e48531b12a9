/*
 * Something that includes a template, exposing that template's path as a settable string.
 */
using System;

namespace Quaretix.InShop.Modules
{
    public interface IIncludedTemplate
    {
        String TemplatePath
        {
            get;
            set;
        }
    }
}

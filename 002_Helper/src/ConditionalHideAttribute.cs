/*
 * Marks a field with one or more source field names, given as a single space-separated string,
 * plus a hide flag and an inverse flag. Both constructors split the string the same way and leave
 * inverse false.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
public class ConditionalHideAttribute : PropertyAttribute {

    public string[] conditionalSourceFields;
    public bool hideInInspector = false;
    public bool inverse = false;
    
    public ConditionalHideAttribute(string sourceFieldsAttribute) {

        setupArray(sourceFieldsAttribute);

        hideInInspector = false;
        inverse = false;

    }

    public ConditionalHideAttribute(string sourceFieldsAttribute, bool hideInInspector) {
        
        setupArray(sourceFieldsAttribute);
        this.hideInInspector = hideInInspector;
        inverse = false;
    
    }

    /// <summary>
    /// Split keeps empty entries, so "a  b" with two spaces yields three names, the middle one
    /// empty.
    /// </summary>
    private void setupArray(string sourceFields) {
        //Populate the array from the source fields, splitting with ' ' as a delimiter.
        conditionalSourceFields = sourceFields.Split(' ');
    }
}

/*
 * Null-tolerant helpers for finding and creating child elements and attributes. Element lookups by
 * name prefix the document root's default namespace, so callers pass bare local names; attribute
 * names are used as given. The Ensure methods return an existing child or create one, through an
 * optional factory. They insert it at the end, at the start or after a given sibling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace DevExpress.Utils.Design {
	internal static class XElementExtensions {
		public static XElement GetElement(this XElement @this, string xName) {
			if(@this == null)
				return null;
			return @this.Element(@this.GetRootNamespace() + xName);
		}
		public static XElement GetElementWithAttribute(this XElement @this, string xElementName, string xAttributeName, string xAttributeValue) {
			if(@this == null)
				return null;
			// Returns the first child with that name whose attribute value matches ignoring case,
			// or null when none does.
			foreach(var xElement in @this.GetElements(xElementName)) {
				if(xElement.ContainsAttribute(xAttributeName, xAttributeValue)) {
					return xElement;
				}
			}
			return null;
		}
		public static XElement GetElement(this XElement @this, Func<XElement, bool> predicate) {
			if(@this == null)
				return null;
			return @this.Elements().FirstOrDefault(predicate);
		}
		public static string GetValue(this XElement @this) {
			if(@this == null)
				return null;
			return @this.Value;
		}
		public static IEnumerable<XElement> GetElements(this XElement @this, string xName) {
			if(@this == null)
				return null;
			return @this.Elements(@this.GetRootNamespace() + xName);
		}
		public static bool ContainsAttribute(this XElement @this, string xName, string value) {
			if(@this == null)
				return false;
			var xa = @this.GetAttribute(xName);
			return xa != null && string.Equals(xa.Value, value, StringComparison.OrdinalIgnoreCase);
		}
		public static XAttribute GetAttribute(this XElement @this, string xName) {
			if(@this == null)
				return null;
			return @this.Attribute(xName);
		}
		public static string GetAttributeValue(this XElement @this, string xName) {
			var attribute = @this.GetAttribute(xName);
			if(attribute == null)
				return null;
			return attribute.Value;
		}
		public static XNamespace GetRootNamespace(this XElement @this) {
			if(@this == null)
				return null;
			// Uses the owning document's root rather than this element's own namespace, so the
			// element must be attached to a document. For example, under a root with
			// xmlns="urn:x", GetElement("Item") looks for {urn:x}Item.
			return @this.Document.Root.GetDefaultNamespace();
		}
		/// <summary>
		/// Acts only when the document has no root. An existing root is returned whatever its name.
		/// </summary>
		public static XElement EnsureRootElement(this XDocument @this, string xName, Func<string, XElement> factory = null) {
			var rootElement = @this.Root;
			if(rootElement == null) {
				if(factory != null) {
					rootElement = factory(xName);
				} else {
					rootElement = new XElement(xName);
				}
				@this.Add(rootElement);
			}
			return rootElement;
		}
		public static XElement EnsureElement(this XElement @this, string xName, Func<string, XElement> factory = null) {
			// The three Ensure variants share EnsureElementCore and differ only in where the new
			// element goes. Add appends it as the last child, AddFirst makes it the first child,
			// and AddAfterSelf places it right after leadingElement.
			return EnsureElementCore(@this, xName, @this.Add, factory);
		}
		public static XElement EnsureElementFirst(this XElement @this, string xName, Func<string, XElement> factory = null) {
			return EnsureElementCore(@this, xName, @this.AddFirst, factory);
		}
		public static XElement EnsureElementAfter(this XElement @this, string xName, XElement leadingElement, Func<string, XElement> factory = null) {
			return EnsureElementCore(@this, xName, leadingElement.AddAfterSelf, factory);
		}
		public static XElement EnsureElementWithAttribute(this XElement @this, string xElementName, string xAttributeName, string xAttributeValue, Func<string, XElement> factory) {
			var xElement = @this.GetElementWithAttribute(xElementName, xAttributeName, xAttributeValue);
			if(xElement == null) {
				// The factory is required here and must set the matching attribute itself;
				// otherwise the next call will not find the element and adds another.
				xElement = factory(xElementName);
				@this.Add(xElement);
			}
			return xElement;
		}
		public static XDocument EnsureDefaultDeclation(this XDocument @this) {
			if(@this.Declaration == null) {
				@this.Declaration = new XDeclaration("1.0", "utf-8", "yes");
			}
			return @this;
		}
		static XElement EnsureElementCore(XElement @this, string xName, Action<object> addAction, Func<string, XElement> factory = null) {
			var element = GetElement(@this, xName);
			if(element == null) {
				if(factory != null) {
					element = factory(xName);
				} else {
					// Without a factory, the new element gets the root's default namespace,
					// matching how GetElement searched for it. A second call then finds it instead
					// of adding a duplicate.
					element = new XElement(@this.GetRootNamespace() + xName);
				}
				addAction(element);
			}
			return element;
		}
		static XElement EnsureElementCore(XElement @this, Func<XElement, bool> predicate, Action<object> addAction, Func<XElement> factory) {
			var element = GetElement(@this, predicate);
			if(element == null) {
				element = factory();
				addAction(element);
			}
			return element;
		}
	}
}

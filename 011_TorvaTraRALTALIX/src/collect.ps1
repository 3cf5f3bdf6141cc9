# Loaded in front of the commands of the embedded default definition (collect.config) that call
# collection classes returning RegDataDictionary values or plain objects, which the XML output
# would write as empty elements. It turns them into XML with RegDataDictionary's own members:
# element names are the class and key names.

$ErrorActionPreference = 'Stop'

# A new RegDataDictionary whose XML root is $name, to collect the elements of one command.
function New-RaltalixXml([string] $name)
{
    $xml = New-Object TorvaTra.RALTALIX.CustomExtensions.RegDataDictionary
    $xml.AddXmlRoot($name)
    return $xml
}

# Adds one element $name per result to $xml: a list gives one element per item, null none.
function Add-RaltalixXml($xml, [string] $name, $data)
{
    $items = @($data)
    if (($data -is [System.Collections.IEnumerable]) -and ($data -isnot [string]) -and ($data -isnot [System.Collections.IDictionary]))
    {
        $items = $data
    }
    foreach ($item in $items)
    {
        if ($null -ne $item)
        {
            $xml.ImportNode((ConvertTo-RaltalixXml $name $item 0).GetXmlElement())
        }
    }
}

# The element $name with one child per key of a RegDataDictionary (or per property of another
# object); nested dictionaries and objects become sub-elements, lists hold one Value per item.
function ConvertTo-RaltalixXml([string] $name, $data, [int] $depth)
{
    if ($data -is [TorvaTra.RALTALIX.CustomExtensions.RegDataDictionary])
    {
        $dic = $data.Clone()
    }
    elseif ($data -is [System.Collections.IDictionary])
    {
        $dic = New-Object TorvaTra.RALTALIX.CustomExtensions.RegDataDictionary
        foreach ($key in $data.get_Keys()) { $dic["$key"] = $data[$key] }
    }
    else
    {
        $dic = [TorvaTra.RALTALIX.CustomExtensions.RegDataDictionary]::ConvertFrom($data)
    }
    $dic.AddXmlRoot($name)
    if ($dic -is [TorvaTra.RALTALIX.IIS.IISRecordDictionary])
    {
        $dic.AddXmlOrderElement()
        $dic.AddXmlEntryTypeElement()
    }
    foreach ($key in @($dic.get_Keys()))
    {
        $elem = [System.Xml.XmlConvert]::EncodeLocalName($key)
        $value = $dic.GetObjectValue($key, $null)
        if (($null -eq $value) -or ($value -is [string]) -or ($value -is [ValueType]) -or ($depth -ge 4))
        {
            $dic.AddXmlChild($elem, $key)
        }
        elseif (($value -is [System.Collections.IEnumerable]) -and ($value -isnot [System.Collections.IDictionary]))
        {
            $list = New-RaltalixXml $elem
            foreach ($item in $value)
            {
                if (($null -eq $item) -or ($item -is [string]) -or ($item -is [ValueType]))
                {
                    $list.AddXmlChildValue('Value', $(if ($null -ne $item) { $item.ToString() }))
                }
                else
                {
                    $list.ImportNode((ConvertTo-RaltalixXml 'Value' $item ($depth + 1)).GetXmlElement())
                }
            }
            $dic.ImportNode($list.GetXmlElement())
        }
        else
        {
            $dic.ImportNode((ConvertTo-RaltalixXml $elem $value ($depth + 1)).GetXmlElement())
        }
    }
    return $dic
}

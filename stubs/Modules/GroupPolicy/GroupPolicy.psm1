# Stand-in for the Windows GroupPolicy PowerShell module (only Get-GPOReport): hands back the
# user's own saved Get-GPOReport HTML report from the file named by RALTALIX_STUB_GPOREPORT,
# written to -Path when given, else returned as one string.
function Get-GPOReport {
    [CmdletBinding()]
    param(
        [Parameter(Position = 0)][string]$Name,
        [Guid]$Guid,
        [switch]$All,
        [Parameter(Mandatory = $true)][string]$ReportType,
        [string]$Path,
        [string]$Domain,
        [string]$Server
    )
    if ($ReportType -ne 'Html') { throw "GroupPolicy stand-in: only -ReportType Html is served" }
    if (-not $env:RALTALIX_STUB_GPOREPORT -or -not (Test-Path -LiteralPath $env:RALTALIX_STUB_GPOREPORT)) {
        throw "GroupPolicy stand-in: RALTALIX_STUB_GPOREPORT does not name a saved report file"
    }
    $html = [System.IO.File]::ReadAllText($env:RALTALIX_STUB_GPOREPORT)
    if ($Path) { [System.IO.File]::WriteAllText($Path, $html) } else { $html }
}
Export-ModuleMember -Function Get-GPOReport

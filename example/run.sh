#!/usr/bin/env bash
# Builds the example and runs it on FILE, showing the view UI as html (the default), snippet or url.
# The database must be running: Jallavik.ASM.AssetConfig/sql/start-db.sh
# Usage: example/run.sh FILE [html|snippet|url]
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
file=$(realpath "$1")
out=$(dotnet build "$here/Example.csproj" -nologo 2>&1) || { echo "$out" >&2; exit 1; }
MONO_IOMAP=all mono "$here/site/bin/Example.exe" "$file" "${2:-html}"

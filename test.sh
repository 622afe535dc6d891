#!/usr/bin/env bash
# Builds everything and runs all tests under Mono. Installs Mono from Debian's packages when it is
# missing, and starts the test database first (Jallavik.ASM.AssetConfig/sql/start-db.sh).
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null; then
    apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel
fi
Jallavik.ASM.AssetConfig/sql/start-db.sh
MONO_IOMAP=all dotnet test Jallavik.ASM.slnx
